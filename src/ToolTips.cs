/*
 * A popup with a text label and an OK button. SetAndShowTips fills in the text and activates the
 * popup, and clicking OK destroys it and unloads assets that are no longer referenced.
 */
using UnityEngine;

public class ToolTips : MonoBehaviour
{
    public GameObject okButton;
    public UILabel tipsLabel;


    // Use this for initialization
    void Start ()
	{
	    UIEventListener.Get(okButton).onClick = OkButtonClickHandler;
	}

    void OkButtonClickHandler(GameObject go)
    {
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void SetAndShowTips(string tips)
    {
        tipsLabel.text = tips;
        gameObject.SetActive(true);
    }

}
