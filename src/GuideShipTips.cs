/*
 * Shows one guide-detail row as a dialogue tip and steps through its translated text in segments
 * separated by '#'. InitGuideShipTips fills the shared GuideTips panel with the first segment.
 * Each ClickGuideShipTips call completes a segment that is still typing, moves to the next
 * segment, or, after the last one, ends or advances the guide and destroys this object.
 */
using UnityEngine;
using System;

public class GuideShipTips : MonoBehaviour
{
    public GuideTips Guidetip;
    private string title;
    private ExlRow line;
    /// <summary>
    /// Slots filled by the split; unused slots stay null, which marks the end of the text.
    /// </summary>
    private string[] AllDes = new string[10];
    public void InitGuideShipTips(ExlRow line)
    {
        this.line = line;
        title = line.GetRowField(ExlField_GuideDetail.Title).ToString();
        string AllText = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString()); ;
        string[] AllTextSplit = AllText.Split('#');
        for (int i = 0; i < AllTextSplit.Length; i++)
        {
            AllDes[i] = AllTextSplit[i];
        }
        Guidetip.InitGuideTips(line.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), title, AllDes[0]);
    }
    public void ClickGuideShipTips()
    {

        //TypewriterEffect start============
        TypewriterEffect tm = Guidetip.Des.gameObject.GetComponent<TypewriterEffect>();
        for (int i = 0; i < AllDes.Length; i++) {
            // A segment that contains the label text without equalling it means typing is still in
            // progress; e.g. with segments "Hello#World" and the label at "Hel", the typewriter is
            // finished instead of advancing.
            if (AllDes[i] != null && AllDes[i] != String.Empty && AllDes[i].Contains(Guidetip.Des.text) && AllDes[i] != Guidetip.Des.text) {
                TypewriterEffect twffect = Guidetip.GetComponentInChildren<TypewriterEffect>();
                if (twffect != null)
                    twffect.Finish();
                return;
            }
            else if (AllDes[i] != null && AllDes[i] != String.Empty && AllDes[i] == Guidetip.Des.text && i + 1 < AllDes.Length && AllDes[i + 1] != null) {
                Guidetip.InitGuideTips(line.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), title, AllDes[i + 1],true);
                return;
            }
        }
        //TypewriterEffect end============

        if ((int)line.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
           
            Game.FreshmanGuideMgr.AddGuide((int)line.GetRowField(ExlField_GuideDetail.Guide), -1);
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.settype(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
        else
        {
            Game.C2CGuide();
        }
        Destroy(this.gameObject);
    }
}
