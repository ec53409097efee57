/*
 * Fetches the current date and time from a web page at start-up and grants a once-a-day bonus.
 * Start does nothing when the device has no network; otherwise GetTime downloads timeURL and
 * passes the response to SplitString, which fills the date fields from key=value pairs.
 * ReceiveReward then compares the parsed date with the one saved in GameData, and on any
 * difference it saves the new date and spawns the bonus prefab as a child of this object.
 */
using System.Collections;
using UnityEngine;
public class AccessNetworkTime : MonoBehaviour {
    private string year = string.Empty;
    private string month = string.Empty;
    private string day = string.Empty;
    private string hour = string.Empty;
    private string minute = string.Empty;
    private string second = string.Empty;
    public string timeURL = "http://www.beijing-time.org/time.asp";

    private void Start()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable){
            return ;
        }
        StartCoroutine(GetTime());
    }
    
    private IEnumerator GetTime()
    {
        WWW www = new WWW(timeURL);
        yield return www;
        if (www.isDone)
        {
            SplitString(www);
        }
    }
    
    private void ReceiveReward()
    {
        string [] strs = GameData.TheLasttimeToReceiveRewards;
        // A difference in day, month or year leads to the same write, so the bonus appears only
        // when the parsed date differs from the saved one. The fourth slot is always stored empty.
        // The stored default splits into empty fields, which differ from any parsed day, so a
        // first launch gets the bonus.
        if(strs[2] != day){
            GameData.TheLasttimeToReceiveRewards = new string[4] {year, month, day, string.Empty};
        }else if(strs[1] != month){
            GameData.TheLasttimeToReceiveRewards = new string[4] {year, month, day, string.Empty};
        }else if(strs[0] != year){
            GameData.TheLasttimeToReceiveRewards = new string[4] {year, month, day, string.Empty};
        }else{
            return ;
        }
        
        GameObject obj = Instantiate(Resources.Load("DailyLogin/DailyBonus"),Vector3.zero,Quaternion.identity) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(0.9f,0.9f,1.0f);
    }
    
    private void SplitString(WWW www)
    {
        // CRLF is removed before splitting on ';' so that line breaks stay out of the keys, and a
        // segment such as "nday=5" still matches its case.
        string text = www.text.Replace("\r\n", string.Empty);
        string[] temp = text.Split(';');
        for (int i = 0; i < temp.Length; i++)
        {
            string[] nowTimeStr = temp[i].Split('=');
            switch (nowTimeStr[0])
            {
                case "nyear":
                    year = nowTimeStr[1];
                    break;
                case "nmonth":
                    month = nowTimeStr[1];
                    break;
                case "nday":
                    day = nowTimeStr[1];
                    break;
                case "nhrs":
                    hour = nowTimeStr[1];
                    break;
                case "nmin":
                    minute = nowTimeStr[1];
                    break;
                case "nsec":
                    second = nowTimeStr[1];
                    break;
            }
        }
        // At least three segments are needed before dates are compared. An empty response splits
        // into one empty segment, so it gives no reward.
        if(temp.Length >= 3)
            ReceiveReward();
    }
}
