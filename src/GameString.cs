/*
 * Holds the player-facing English message texts as public static fields: ad failures, reward
 * notices, level-lock explanations, loading hints, purchase and share errors, and skin and suit
 * notices. The fields are plain static strings rather than constants, so any code can reassign one
 * at runtime, and every later reader sees the new text.
 */
using UnityEngine;

public class GameString{

    public static string STR_AD_NOT_LOAD                 //广告播放失败提示
        = "Sorry, Ad video is not ready to play  -_- !";

    public static string STR_AD_NOT_READY                //激励视频未准备完毕
        = "Sorry, video is not ready to play, please wait a moment.";

    public static string STR_GET_ONE_EGG                 //获得1颗彩蛋
        = "Congratulations, you get one Easter Egg.";

    /// <summary>
    /// The {0} placeholder makes this a format string that needs one argument, the egg count,
    /// supplied through a formatting call such as string.Format; shown unformatted, the braces
    /// appear literally.
    /// </summary>
    public static string STR_GET_SOME_EGG                //获得n颗彩蛋
        = "Congratulations, you get {0} Easter Eggs.";

    public static string STR_COIN_NOT_ENOUGH             //金币余额不足
        = "Sorry, you do not have enough Gold Coins.";

    public static string STR_GET_SOME_COIN               //获得n金币
        = "Congratulations, you get {0} Gold Coins.";

    public static string STR_REMOVE_AD                   //购买后去除广告
        = "You can remove ads by purchasing any commodity.";

    /// <summary>
    /// The star counts in the three level-lock messages are only text and nothing here enforces
    /// them, so changing an unlock rule elsewhere means editing the matching message as well.
    /// </summary>
    public static string STR_LEVEL2_LOCK                 //冰雪王国等级锁定
        = "After completing all levels in the Ice Kingdom and having accumulated twenty-five Stars, the new level can be unlocked.";

    public static string STR_LEVEL3_LOCK                 //海底世界等级锁定
        = "After completing all levels in the Sea World and having accumulated forty-five Stars, the new level can be unlocked.";

    public static string STR_LEVEL4_LOCK                 //星空世界等级锁定
        = "After completing all levels in the Starry Star and having accumulated sixty Stars, the new level can be unlocked.";
    
    /// <summary>
    /// The six loading hints are separate fields numbered 1 to 6 rather than an array, so a caller
    /// that wants a random hint has to map a number to a field itself.
    /// </summary>
    public static string STR_LOADING_TIPS1              //Loading提示1
        = "Would you like to get higher marks? Try to have less candies.";

    public static string STR_LOADING_TIPS2              //Loading提示2
        = "By making good use of Props can help you smoothly pass each Checkpoint.";

    public static string STR_LOADING_TIPS3              //Loading提示3
        = "Mind the traps. A minor error might result in failure!";

    public static string STR_LOADING_TIPS4              //Loading提示4
        = "The Diving Platform is much more likely to save your life when you are in danger.";

    public static string STR_LOADING_TIPS5              //Loading提示5
        = "Dodge obstacles in the scenario to avoid the troubles they bring!";

    public static string STR_LOADING_TIPS6              //Loading提示6
        = "Keeping the weight as light as possible to complete the mission more smoothly!";

    public static string STR_PURCHASE_FAIL               //购买失败
        = "Sorry, Purchase failed, please check your netword settings.";

    /// <summary>
    /// Like STR_GET_SOME_COIN and STR_GET_SUIT, this takes a single format argument in place of
    /// {0}.
    /// </summary>
    public static string STR_GET_SKIN               //获得新皮肤
        = "Congratulations, you get {0} accessories.";

    public static string STR_SKIN_EQUIP_OK               //皮肤装备成功
        = "Congratulations, accessories equipped succeed!";

    public static string STR_SKIN_UNLOADED               //皮肤取消装备成功
        = "The accessories unloaded succeed!";

    public static string STR_SHARE_FAILED                //分享失败
        = "Sorry, post failed, please check your netword settings.";

    public static string STR_SUIT_AGAIN                 //服装已拥有
        = "The suit you click is owned!";

    public static string STR_GET_SUIT               //获得新皮肤
        = "Congratulations, you get {0} suit.";

    public static string STR_SHOP_TIP                   //shop界面提示
        = "Obtain free skin by shaing the game with your friends! ^_^";

    /// <summary>
    /// Five names sit at indexes 0 to 4; both the array reference and its elements are writable, so
    /// one caller's change is seen by all.
    /// </summary>
    public static string[] STR_SKIN_NAMES =             //皮肤名
    new string[] { "Batman", "Afro", "Emirates", "Artist","Pharaoh" };
}
