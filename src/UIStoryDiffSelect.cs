/*
 * Fills the story difficulty screen for the chapter and part stored in SelectorData. It shows the
 * title, the episode number, and the cost and cleared state of three stage slots.
 */
using UnityEngine;

public class UIStoryDiffSelect : UIBase
{
    public UILabel labelEpNum;
    public UILabel labelChapterName;
    public GameObject[] goCleards;
    public UILabel[] labelSTPs;

    public UIButtonClick[] btnNotices;

    public override void UpdateUI()
    {
   
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.STORY_QUEST, true);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);

        labelChapterName.text = UIUtil.GetStoryTitleStr(SelectorData.MyData.SelectChapter);
        // Zero-padded to two digits, e.g. part 3 shows "03".
        labelEpNum.text= string.Format("{0:D2}", SelectorData.MyData.SelectPart);

        // One slot per difficulty index 0 to 2, so all three arrays need at least three entries.
        // The stage id comes from chapter, part and slot index.
        for(int i=0; i<3; ++i)
        {
            int stageId = UIUtil.GenerateStageIDFromStory(SelectorData.MyData.SelectChapter, SelectorData.MyData.SelectPart, i);
            Stages_Data_Param info = SelectorDB.Instance.GetParam< Stages_Data_Param >( stageId, 0 );

            labelSTPs[i].text = info.cost.ToString();
            NGUITools.SetActive(goCleards[i], SelectorData.MyData.IsCleared(info.ID));

            // The stage id is passed to the notice button as a string, so its handler must parse
            // it back.
            btnNotices[i].m_EventParam = info.ID.ToString();
        }

        // Only when no story queue is already set, e.g. chapter 2 part 5 queues "2_5_a" then
        // "2_5_b".
        if (UIStory.s_targetStory.Count <= 0)
        {
            string strScript = string.Format("{0}_{1}_", SelectorData.MyData.SelectChapter, SelectorData.MyData.SelectPart);

            UIStory.s_targetStory.Enqueue(strScript + "a");
            UIStory.s_targetStory.Enqueue(strScript + "b");
        }
    }

    public override void DisableUI()
    {


    }
}
