/*
 * A lazily created singleton that forwards billing requests to whatever subscribes to the static
 * WinBilling event. Init does nothing, and Billing with no subscriber only logs.
 */
using UnityEngine;

public class YDMM : MonoBehaviour
{
    private string myParameter;
    private string result;
    
    private YDMM() 
    {

    }
    private static YDMM _instance;
    public static YDMM Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new YDMM();
            }
            return _instance;
        }
    }

    public void Init(string APPID, string APPKEY)
    {
    }

	/// <summary>
    /// 发送短信商品
    /// </summary>
    /// <param name="paycode">商品支付代码</param>
    /// <param name="goodsnum">商品在游戏中的ID</param>
    public void Billing(string paycode, int goodsnum)
    {
        // The event is static, so handlers added from anywhere receive every Billing call.
        if (WinBilling != null)
        {
			Debug.Log("Win store Billing");
            WinBilling(paycode, goodsnum);
		} else {
				Debug.Log("WinBilling is null!");
		}
    }

    public static event System.Action<string,int> WinBilling;
}
