/*
 * Shows a tutorial image for the object it sits on, keyed by that object's tag. Start takes a tip
 * code from the tag and asks TeachShowDetection whether that tip's bit is set in the saved
 * GameData.TeachPoint mask. A set bit is cleared in the same step, so each set bit yields a single
 * showing. ShowTeachTips then waits two seconds, shows the shared Teach and Mask overlay with the
 * matching texture, and pauses the game; CloseTeachTips undoes the pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeachingTips : MonoBehaviour
{

    void Start()
    {
        // Substring(5) drops the first five characters, so tag "SkillBG" gives "BG" and "FenceICE"
        // gives "ICE". A tag shorter than five characters throws ArgumentOutOfRangeException.
        string tipCode = this.gameObject.tag.Substring(5);
        if (TeachShowDetection(tipCode))
        {   
            Debug.Log("Show Teach Tips ------------------" + tipCode);
            StartCoroutine(ShowTeachTips(tipCode));
        }
    }

    IEnumerator ShowTeachTips(string tipCode)
    {
        string textpath = "TeachTextures/";

        Transform TeachTips = GameObject.FindWithTag("TeachTips").transform;
        GameObject TeachObj = TeachTips.FindChild("Teach").gameObject;
        GameObject TeachMaskObj = TeachTips.FindChild("Mask").gameObject;

        // WaitForSeconds runs on scaled time, so if the time scale is already 0 when this starts,
        // the wait does not end until time resumes.
        yield return new WaitForSeconds(2f);

        TeachObj.SetActive(true);
        TeachMaskObj.SetActive(true);
        // The path is TeachTextures/ plus the tip code; a code with no matching texture leaves
        // mainTexture null.
        TeachObj.GetComponent<UITexture>().mainTexture = Resources.Load(textpath + tipCode) as Texture;

        Global.isPause = true;
        // A zero time scale freezes physics and scaled-time waits until CloseTeachTips sets it
        // back to 1.
        Time.timeScale = 0;

        this.enabled = false;
    }

    bool TeachShowDetection(string tipCode)
    {
        int teachPoint = GameData.TeachPoint;
        if (teachPoint == 0)
        {
            return false;
        }
        else
        {
            // teachPoint is read as a set of TeachMask flags. If a flag were 4 and teachPoint 6,
            // the test passes, 6 & ~4 = 2 is stored, and true is returned.
            TeachMask mask = (TeachMask)teachPoint;
            // The Skill check runs first, so a tag containing both words uses the skill codes.
            if (this.tag.IndexOf("Skill") != -1)
            {
                switch (tipCode)
                {
                    case "BG":
                        if ((mask & TeachMask.BG) == TeachMask.BG)
                        {
                            // The bit is cleared before the two-second wait, so the tip counts as
                            // seen even if the object goes away before the picture appears.
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.BG;
                            return true;
                        }
                        break;
                    case "WM":
                        if ((mask & TeachMask.WM) == TeachMask.WM)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.WM;
                            return true;
                        }
                        break;
                    case "FT":
                        if ((mask & TeachMask.FT) == TeachMask.FT)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.FT;
                            return true;
                        }
                        break;
                    case "JG":
                        if ((mask & TeachMask.JG) == TeachMask.JG)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.JG;
                            return true;
                        }
                        break;
                    case "MC":
                        if ((mask & TeachMask.MC) == TeachMask.MC)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.MC;
                            return true;
                        }
                        break;
                    case "MN":
                        if ((mask & TeachMask.MN) == TeachMask.MN)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.MN;
                            return true;
                        }
                        break;
                    case "PT":
                        if ((mask & TeachMask.PT) == TeachMask.PT)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.PT;
                            return true;
                        }
                        break;
                    case "SD":
                        if ((mask & TeachMask.SD) == TeachMask.SD)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.SD;
                            return true;
                        }
                        break;
                }
            }
            else if (this.tag.IndexOf("Fence") != -1)
            {

                // This is the same value as tipCode.
                switch (this.tag.Substring(5))
                {
                    case "ICE":
                        if ((mask & TeachMask.ICE) == TeachMask.ICE)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.ICE;
                            return true;
                        }
                        break;
                    case "MRP":
                        if ((mask & TeachMask.MRP) == TeachMask.MRP)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.MRP;
                            return true;
                        }
                        break;
                    case "SNK":
                        if ((mask & TeachMask.SNK) == TeachMask.SNK)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.SNK;
                            return true;
                        }
                        break;
                    case "THO":
                        if ((mask & TeachMask.THO) == TeachMask.THO)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.THO;
                            return true;
                        }
                        break;
                    case "MRR":
                        if ((mask & TeachMask.MRR) == TeachMask.MRR)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.MRR;
                            return true;
                        }
                        break;
                    case "CLP":
                        if ((mask & TeachMask.CLP) == TeachMask.CLP)
                        {
                            GameData.TeachPoint = teachPoint & ~(int)TeachMask.CLP;
                            return true;
                        }
                        break;
                }
            }
        }
        // Reached when the mask is 0, the tag contains neither Skill nor Fence, the code is not
        // listed, or its bit is already clear; nothing is written in these cases.
        return false;
    }
}
