/*
 * Click handler for the tutorial overlay that TeachingTips opens. On a first play, the first click
 * only swaps the picture to the movement tip. Any later click hides the tip and its mask, clears
 * Global.isPause and sets the time scale back to 1.
 */
using UnityEngine;

public class CloseTeachTips : MonoBehaviour {
    GameObject TeachObj;
    GameObject TeachMaskObj;
    private bool moveTeachShowed = false;
    string MoveTeachTip = "TeachTextures/MP";

	// Use this for initialization
	void Start () {
        Transform TeachTips = GameObject.FindWithTag("TeachTips").transform;
        TeachObj = TeachTips.FindChild("Teach").gameObject;
        TeachMaskObj = TeachTips.FindChild("Mask").gameObject;
    }
	
	void OnClick() {
        if (GameData.IsFirstPlay && !moveTeachShowed)
        {
            TeachObj.GetComponent<UITexture>().mainTexture = Resources.Load(MoveTeachTip) as Texture;
            moveTeachShowed = true;
        }
        else {
            TeachObj.SetActive(false);
            TeachMaskObj.SetActive(false);
            Global.isPause = false;
            Time.timeScale = 1;
        }
    }


}
