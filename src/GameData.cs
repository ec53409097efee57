/*
 * Holds game-wide static data: level layouts supplied from outside, fixed per-level length and
 * speed tables, and player progress and settings persisted through ObscuredPrefs. Every property
 * reads its key with a default on each get and writes it back at once on set, so nothing is cached
 * and defaults apply until the first write. Item ownership and level scores are kept as digit
 * strings, one character per slot, and edited in place. The last reward date is stored as one
 * ';'-joined string and exposed as an array.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class GameData
{
    /// <summary>
    /// Null until SetLevelData runs, and GetLevelData dereferences it, so the dictionary must be
    /// supplied before any level is loaded.
    /// </summary>
    private static Dictionary<string, List<NFNDPlatform>> _dtLevelData = null;
    public static void SetLevelData(Dictionary<string, List<NFNDPlatform>> dict){
        _dtLevelData = dict;
    }
    /// <summary>
    /// The level number is converted to its string key, so level 7 is looked up under "7". A level
    /// with no entry returns null instead of throwing.
    /// </summary>
    public static List<NFNDPlatform> GetLevelData(int levelNum){
        string lvlNum = levelNum.ToString();
        if(_dtLevelData.ContainsKey(lvlNum))
            return _dtLevelData[lvlNum];
        else
            return null;
    }
    
    /// <summary>
    /// Forty lengths, one per level and ordered by level number. The groups hold 10, 10, 15 and 5
    /// levels.
    /// </summary>
    private static int[] _ayLevelLength = {
        //EASY
        60,70,80,90,100,
        120,120,130,140,150,
        //MIDDLE
        120,140,160,160,170,
        160,180,160,160,220,
        //HARD
        150,170,170,170,160,
        180,170,200,170,200,
        180,180,200,170,200,
        //CRAZY
        280,200,220,220,300
    };
    /// <summary>
    /// Level numbers are 1-based: level 1 reads index 0 (60) and level 40 reads index 39 (300). Any
    /// number outside 1 to 40 throws IndexOutOfRangeException.
    /// </summary>
    public static int GetLevelLength(int levelNum){
        return _ayLevelLength[levelNum - 1];
    }
    /// <summary>
    /// Parallel to the length table and also forty entries long, so the same level number indexes
    /// both; level 20 gives length 220 and speed 6.0.
    /// </summary>
    private static float[] _ayLevelSpeed ={
        //EASY
        3.6f,3.6f,3.8f,3.8f,4.0f,
        4.0f,4.2f,4.3f,4.5f,5.0f,
        //MIDDLE
        5.1f,5.2f,5.3f,5.4f,5.5f,
        5.6f,5.7f,5.8f,5.9f,6.0f,
        //EXTREME
        6.1f,6.2f,6.3f,6.4f,6.5f,
        6.6f,6.7f,6.8f,6.9f,7.0f,
        7.1f,7.2f,7.3f,7.4f,7.5f,
        //CRAZY!
        7.8f,8.0f,8.2f,8.5f,9.0f,
    };
    public static float GetLevelSpeed(int levelNum){
        return _ayLevelSpeed[levelNum - 1];
    }

    public static int CurrentLevelNum{
        get { return ObscuredPrefs.GetInt("currentLevelNum", 1); }
        set { ObscuredPrefs.SetInt("currentLevelNum", value);}
    }
    /// <summary>
    /// One digit per level in level order, written by the level-complete handler. The empty default
    /// means no level has a score yet.
    /// </summary>
    public static string LevelScore{
        get { return ObscuredPrefs.GetString("levelScore", string.Empty); }
        set { ObscuredPrefs.SetString("levelScore", value);}
    }
    public static int TeachPoint{
        get { return ObscuredPrefs.GetInt("teachMask", 16383); }
        set { ObscuredPrefs.SetInt("teachMask", value);}
    }
    public static bool IsFirstPlay{
        get { return ObscuredPrefs.GetBool("isFirstPlay", true); }
        set { ObscuredPrefs.SetBool("isFirstPlay", value);}
    }
    public static bool IsShowCoinTip{
        get { return ObscuredPrefs.GetBool("isShowCoinTip", false); }
        set { ObscuredPrefs.SetBool("isShowCoinTip", value);}
    }
    public static int CurrentEquippedHat{
        get { return ObscuredPrefs.GetInt("currentEquippedHat", 0); }
        set { ObscuredPrefs.SetInt("currentEquippedHat", value);}
    }
    public static int CurrentEquippedWing{
        get { return ObscuredPrefs.GetInt("currentEquippedWing", 0); }
        set { ObscuredPrefs.SetInt("currentEquippedWing", value);}
    }

    /// <summary>
    /// Replaces the single character at hat_index, and the other Set*Status methods work the same
    /// way. The index must be below the string length, or Remove throws. A status of 10 or more
    /// would insert two characters and shift every later slot.
    /// </summary>
    public static void SetHatStatus(int hat_index, int hat_status)
    {
        string originalStatus = HatStatus;
        string newStatus = originalStatus.Remove(hat_index, 1);
        HatStatus = newStatus.Insert(hat_index, hat_status.ToString());
    }
    public static void SetWingStatus(int wing_index, int wing_status)
    {
        string originalStatus = WingStatus;
        string newStatus = originalStatus.Remove(wing_index, 1);
        WingStatus = newStatus.Insert(wing_index, wing_status.ToString());
    }
    public static void SetSuitStatus(int suit_index, int suit_status)
    {
        string originalStatus = SuitStatus;
        string newStatus = originalStatus.Remove(suit_index, 1);
        SuitStatus = newStatus.Insert(suit_index, suit_status.ToString());
    }
    public static void SetFreeStatus(int free_index, int free_status)
    {
        string originalStatus = FreeStatus;
        string newStatus = originalStatus.Remove(free_index, 1);
        FreeStatus = newStatus.Insert(free_index, free_status.ToString());
    }

    /// <summary>
    /// The length of each default fixes the number of slots: five for hats, five for wings, three
    /// for suits and six for free items, one digit each.
    /// </summary>
    public static string HatStatus{
        get { return ObscuredPrefs.GetString("hatStatus", "00000"); }
        set { ObscuredPrefs.SetString("hatStatus", value);}
    }
    public static string WingStatus{
        get { return ObscuredPrefs.GetString("wingStatus", "00000"); }
        set { ObscuredPrefs.SetString("wingStatus", value);}
    }
    public static string SuitStatus{
        get { return ObscuredPrefs.GetString("suitStatus", "000"); }
        set { ObscuredPrefs.SetString("suitStatus", value);}
    }
    public static string FreeStatus{
        get { return ObscuredPrefs.GetString("freeStatus", "000000"); }
        set { ObscuredPrefs.SetString("freeStatus", value);}
    }

    public static float MusicVolume{
        get { return ObscuredPrefs.GetFloat("musicVolume", 1f); }
        set { ObscuredPrefs.SetFloat("musicVolume", value);}
    }
    public static float AudioVolume{
        get { return ObscuredPrefs.GetFloat("audioVolume", 1f); }
        set { ObscuredPrefs.SetFloat("audioVolume", value);}
    }
    /// <summary>
    /// A fresh install reads 100 coins and 2 eggs until the first write.
    /// </summary>
    public static int GoldCoinNumber{
        get { return ObscuredPrefs.GetInt("goldCoinNumber", 100); }
        set { ObscuredPrefs.SetInt("goldCoinNumber", value);}
    }
    public static int EasterEggsNumber{
        get { return ObscuredPrefs.GetInt("easterEggsNumber", 2); }
        set { ObscuredPrefs.SetInt("easterEggsNumber", value);}
    }
    /// <summary>
    /// Stored as values separated by ";". The default ";;;;" splits into five empty strings.
    /// Writing four values gives "a;b;c;", which splits into the same four.
    /// </summary>
    public static string [] TheLasttimeToReceiveRewards{
        get {
            string str = ObscuredPrefs.GetString("theLasttimeToReceiveRewards", ";;;;");
            return str.Split(';');
        }
        set {
            string str = string.Empty;
            for(int i=0; i < value.Length; i++){
                str = str + value[i] + (i < value.Length - 1 ? ";" : string.Empty);
            }
            ObscuredPrefs.SetString("theLasttimeToReceiveRewards", str);
        }
    }

    public static int TimeCount{
        get { return ObscuredPrefs.GetInt("timeCount", 0); }
        set { ObscuredPrefs.SetInt("timeCount", value);}
    }
    public static long TimeTicks{
        get { return ObscuredPrefs.GetLong("timeTicks", 0); }
        set { ObscuredPrefs.SetLong("timeTicks", value);}
    }
    public static bool IsAdRemoved{
        get { return ObscuredPrefs.GetBool("isAdRemoved", false); }
        set { ObscuredPrefs.SetBool("isAdRemoved", value);}
    }

}
