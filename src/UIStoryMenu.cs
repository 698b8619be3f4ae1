/*
 * Builds the story menu from the dialogue table. Sheets are grouped by the chapter number before
 * the first underscore, and one button is made for each unlocked chapter. Choosing a chapter fills
 * a pooled list of episode buttons up to the player's progress. Choosing an episode hands its
 * sheet name to the story scene and switches scenes. UpdateUI must run before OnChapter, since it
 * fills the grouping that OnChapter reads.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 스토리 선택 UI
/// </summary>
public class UIStoryMenu : UIScene {
    public ImageLoader imageLoader;
    public GameObject prefabChapter; ///< 챕터 선택 Button 프리팹
    public GameObject prefabEpisode; ///< 에피소드로 이동하는 버튼 프리팹
    public UIScrollView chapterSCV; ///< 챕터의 스크롤 뷰
    public UIGrid chapterGrid; ///< 챕터 리스트 정렬 객체

    public UIGrid partsGrid; ///< 파트 리스트 정렬 객체

    int m_ClearedChapter = 0; ///< 클리어한 챕터
    int m_ClearedEpisode = 0; ///< 클리어한 에피소드

    Dictionary<int, List<Dialogue_Data_Sheet>> m_sortedDatas = new Dictionary<int, List<Dialogue_Data_Sheet>>(); ///< 챕터의 리스트
    List<UIItemStoryBtn> m_chapterBtns = new List<UIItemStoryBtn>();
    List<UIItemStoryBtn> m_partsBtns = new List<UIItemStoryBtn>();

    // 최근 선택한 챕터
    public static int m_lastSelectedChapter = -1;

    /// <summary>
    /// UI 업데이트를 진행합니다.
    /// </summary>
    override public void UpdateUI() {
        base.UpdateUI();

        m_ClearedChapter = SelectorData.MyData.CurChapter;
        // Progress is turned into the last cleared episode: CurChapter 3 with CurEpisode 3 gives
        // chapter 3, episode 2.
        m_ClearedEpisode = SelectorData.MyData.CurEpisode - 1;

        // Nothing has been played in the current chapter yet, so this falls back to episode 4 of
        // the previous one: CurChapter 3 with CurEpisode 1 gives chapter 2, episode 4.
        if (m_ClearedEpisode == 0) {
            m_ClearedChapter--;
            m_ClearedEpisode = 4;
        }

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 3);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);

        m_sortedDatas.Clear();
        // Chapter buttons are rebuilt on every call, while part buttons are pooled and reused in
        // OnChapter.
        foreach (var btn in m_chapterBtns) {
            NGUITools.Destroy(btn.gameObject);
        }
        m_chapterBtns.Clear();

        Dialogue_Data dialogTable = SelectorDB.Instance.GetTable<Dialogue_Data>();
        foreach (Dialogue_Data_Sheet sheet in dialogTable.sheets) {
            if (sheet.Name.Contains("Tutorial"))
                continue;

            string[] chapSplit = sheet.Name.Split('_');
            // If the first segment of a name is not an integer, int.Parse throws.
            int chapIdx = int.Parse(chapSplit[0]);

            List<Dialogue_Data_Sheet> list = null;
            if (m_sortedDatas.TryGetValue(chapIdx, out list) == false) {
                list = new List<Dialogue_Data_Sheet>();
                m_sortedDatas.Add(chapIdx, list);
            }

            list.Add(sheet);
        }

        foreach (var dataKeyValue in m_sortedDatas) {
            if (m_ClearedChapter < dataKeyValue.Key)          // 전체클리어된 챕터보다 높으면
                continue;

            GameObject storyObj = NGUITools.AddChild(chapterGrid.gameObject, prefabChapter) as GameObject;
            UIItemStoryBtn item = storyObj.GetComponent<UIItemStoryBtn>();
            item.Set(UIUtil.GetStoryTitleStr(dataKeyValue.Key), NOTIFICATION.STORY_SELECT_CHAPTER, dataKeyValue.Key, true, false);
            // The key is inverted so a higher chapter gets a lower name: chapter 1 becomes
            // Episode_999999998 and chapter 2 becomes Episode_999999997.
            item.name = string.Format("Episode_{0:D8}", 999999999 - dataKeyValue.Key);

            m_chapterBtns.Add(item);
        }

        chapterGrid.Reposition();
        chapterSCV.ResetPosition();

        // The static field keeps the last chapter across instances of this menu; -1 means none has
        // been chosen yet, so the cleared chapter opens by default.
        if (m_lastSelectedChapter == -1)
            m_lastSelectedChapter = m_ClearedChapter;

        if (m_lastSelectedChapter > 0) {
            // The button for chapter N is expected at index N-1, which holds when chapters are
            // numbered from 1 without gaps.
            m_chapterBtns[m_lastSelectedChapter - 1].isSelected = true;
            OnChapter(m_lastSelectedChapter);
        }
    }

    /// <summary>
    /// UI를 비활성화 합니다.
    /// </summary>
    override public void DisableUI() {
    }

    /// <summary>
    /// 쳅터 선택되면 호출됩니다.
    /// </summary>
    /// <param name="obj">챕터</param>
    public void OnChapter(object obj) {
        int chapterId = int.Parse(obj.ToString());

        List<Dialogue_Data_Sheet> sheets = null;
        if (m_sortedDatas.TryGetValue(chapterId, out sheets) == false) {
            Debug.LogError("Invaild Chapter Id : " + chapterId);
            return;
        }

        foreach (var item in m_partsBtns) {
            NGUITools.SetActive(item.gameObject, false);
        }

        int index = 0;
        HashSet<int> entry = new HashSet<int>();
        // Keeps the first sheet for each episode number and, in the cleared chapter, drops
        // episodes past the cleared one; a dropped sheet is not recorded in entry.
        foreach (var sheet in sheets) {
            string[] episodeSplit = sheet.Name.Split('_');
            int episodeIdx = int.Parse(episodeSplit[1]);

            if (entry.Contains(episodeIdx)) // 프롤로그만 같은이름을 가지고 있어서
                continue;

            if (m_ClearedChapter == chapterId) {
                if (m_ClearedEpisode < episodeIdx) {
                    continue;
                }
            }

            entry.Add(episodeIdx);

            // The pool grows only when more episodes are shown than buttons exist; spare buttons
            // stay hidden by the loop above.
            if (index >= m_partsBtns.Count) {
                GameObject storyObj = NGUITools.AddChild(partsGrid.gameObject, prefabEpisode) as GameObject;
                UIItemStoryBtn item = storyObj.GetComponent<UIItemStoryBtn>();

                m_partsBtns.Add(item);
            }

            NGUITools.SetActive(m_partsBtns[index].gameObject, true);
            // The full sheet name is the payload that OnParts receives.
            m_partsBtns[index].Set(UIUtil.GetText(SYSTEM_STRING.EPISODE_FMT, episodeIdx), NOTIFICATION.STORY_SELECT_PARTS, sheet.Name);
            m_partsBtns[index].name = string.Format("Episode_{0:D8}", 999999999 - episodeIdx);
            index++;
        }
        // Chapter 3 loads storytitle_03.
        imageLoader.LoadTexture("texture_storytitle", string.Format("storytitle_{0:D2}", chapterId));

        m_lastSelectedChapter = chapterId;

        partsGrid.Reposition();
    }

    /// <summary>
    /// 파트 선택되면 호출됩니다.
    /// </summary>
    /// <param name="obj">파트 순서 정보</param>
    public void OnParts(object obj) {
        string partsIdx = obj.ToString();

        UIStory.s_targetStory.Clear();
        UIStory.s_targetStory.Enqueue(partsIdx);
        // Queues the chosen sheet, then the same name with every 'a' turned into 'b'.
        UIStory.s_targetStory.Enqueue(partsIdx.Replace("a", "b"));

        UIStory.s_isRemembrance = true;

        // The first two underscore segments must be plain integers, or int.Parse throws.
        SelectorData.MyData.SelectChapter = int.Parse(partsIdx.Split('_')[0]);
        SelectorData.MyData.SelectPart = int.Parse(partsIdx.Split('_')[1]);

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIStory);
    }
}
