/*
 * ShowToolTips creates a popup from the Tooltips/Tooltips prefab and parents it under the object
 * tagged ToolTips. It then places the popup at world origin with unit scale and passes it the
 * message to display.
 */
using UnityEngine;

public class TooltipUtils : MonoBehaviour {

    public TooltipUtils()
    {
    }

    public static void ShowToolTips(string tips)
    {
        GameObject Tooltips = Instantiate(Resources.Load("Tooltips/Tooltips"), Vector3.one, Quaternion.identity) as GameObject;
        GameObject parent = GameObject.FindWithTag("ToolTips");
        Tooltips.transform.parent = parent.transform;
        Tooltips.transform.position = Vector3.zero;
        Tooltips.transform.localScale = Vector3.one;
        Tooltips.GetComponent<ToolTips>().SetAndShowTips(tips);
    }
}
