/*
 * Builds the story chapter list and, for the chosen chapter, the list of its episodes from the
 * dialogue sheets. Sheet names are parsed by underscores into chapter and part numbers. UpdateUI
 * groups the sheets, creates chapter buttons up to the player's current chapter and reopens the
 * last selected chapter. OnChapter fills a reused pool of part buttons. OnParts queues the chosen
 * sheet and its counterpart for UIStory and switches sub-scene. DisableUI tears everything down so
 * the next UpdateUI starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIStorySelect : UIBase {
    public ImageLoader  imageLoader;
    public GameObject   prefabChapter;
    public GameObject   prefabEpisode;

    public UIScrollView chapterSCV;

    public UIGrid       chapterGrid;
    public UIGrid       partsGrid;

    /// <summary>
    /// Chapter number mapped to all non-tutorial sheets in that chapter. It is filled by UpdateUI
    /// and cleared by DisableUI; without the clear, re-entry would add every sheet twice.
    /// </summary>
    private Dictionary< int, List< Dialogue_Data_Sheet > > m_sortedDatas    =   new Dictionary< int, List< Dialogue_Data_Sheet > >();

    private List< UIItemStoryBtn >  m_chapterBtns   =   new List< UIItemStoryBtn >();
    /// <summary>
    /// A pool of part buttons: OnChapter hides them all and reactivates as many as it needs,
    /// creating new ones only when the pool is too small.
    /// </summary>
    private List< UIItemStoryBtn >  m_partsBtns     =   new List< UIItemStoryBtn >();

    /// <summary>
    /// Static, so the selected chapter survives leaving and re-entering the screen. -1 means none
    /// yet, and UpdateUI then uses CurChapter.
    /// </summary>
    public static int m_lastSelectedChapter = -1;

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.STORY_QUEST, true);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);

        Dialogue_Data pDialogue	= SelectorDB.Instance.GetTable< Dialogue_Data >();

        foreach( var d in pDialogue.sheets )
        {
            if (d.Name.Contains("Tutorial"))
                continue;

            // Sheet names are read as chapter_part_..., e.g. "3_2_a" goes under chapter 3.
            string[] split  =   d.Name.Split( new char[]{ '_' } );
            
            int idx         =   int.Parse( split[ 0 ] );
            
            List< Dialogue_Data_Sheet >   pList = null;
            
            if( m_sortedDatas.TryGetValue( idx, out pList ) == false )
            {
                pList = new List< Dialogue_Data_Sheet >();
                m_sortedDatas.Add( idx, pList );
            }
            
            pList.Add( d );
        }

        foreach( var kvp in m_sortedDatas )
        {
            if (SelectorData.MyData.CurChapter < kvp.Key)
                continue;

            GameObject  obj     = NGUITools.AddChild( chapterGrid.gameObject, prefabChapter  );
            UIItemStoryBtn  btn = obj.GetComponent< UIItemStoryBtn >();

            // The last argument is true only for chapters before the current one.
            btn.Set(UIUtil.GetStoryTitleStr(kvp.Key), NOTIFICATION.STORY_SELECT_CHAPTER, kvp.Key, true, SelectorData.MyData.CurChapter > kvp.Key );
            // A reversed number in the name, e.g. chapter 3 becomes "Episode_999999996", so that
            // sorting by name puts higher chapters first.
            obj.name = string.Format("Episode_{0:D8}", 999999999 - kvp.Key);

            m_chapterBtns.Add( btn );
        }

        chapterGrid.Reposition();
        chapterSCV.ResetPosition();

        if (m_lastSelectedChapter == -1)
            m_lastSelectedChapter = SelectorData.MyData.CurChapter;

        // Clamped to the button count, and chapter numbers are then used as 1-based positions in
        // m_chapterBtns.
        if(m_lastSelectedChapter >= m_chapterBtns.Count)
        {
            m_lastSelectedChapter = m_chapterBtns.Count;
        }

        m_chapterBtns[m_lastSelectedChapter - 1].isSelected = true;
        OnChapter(m_lastSelectedChapter);


        if (TutorialMng.IsProgressing)
        {
            UIPopUpFirstInScript tutRwsult = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            tutRwsult.StartFirstIn("Story", 0);
        }
    }

    public override void DisableUI()
    {
        m_sortedDatas.Clear();


        foreach (UIItemStoryBtn btn in m_chapterBtns)
        {
            Destroy(btn.gameObject);
        }
        m_chapterBtns.Clear();

        foreach (UIItemStoryBtn btn in m_partsBtns)
        {
            Destroy(btn.gameObject);
        }
        m_partsBtns.Clear();
    }

    public void OnChapter( object obj )
    {
        int idx                                 =   int.Parse( obj.ToString() );
        List< Dialogue_Data_Sheet > pList    =   null;

        if( m_sortedDatas.TryGetValue( idx, out pList ) == false )
        {
            Debug.LogError( "Invaild Chapter Id : " + idx );
            return;
        }

        foreach (UIItemStoryBtn btn in m_partsBtns)
        {
            NGUITools.SetActive(btn.gameObject, false);
        }

        int newCounter = 0;
        HashSet<int> screenMark = new HashSet<int>();

        // Several sheets can share one part, e.g. "3_2_a" and "3_2_b", so screenMark keeps one
        // button per part number. In the current chapter, parts beyond CurEpisode are hidden.
        foreach( var d in pList )
        {
            string[]    split   =   d.Name.Split( new char[]{ '_' } );
            int         parts   =   int.Parse( split[ 1 ] );

            if (screenMark.Contains(parts) == true)
                continue;

            if (idx == SelectorData.MyData.CurChapter &&
                SelectorData.MyData.CurEpisode < parts)
                continue;

            screenMark.Add(parts);

            if (newCounter >= m_partsBtns.Count)
            {
                GameObject  newObj      =   NGUITools.AddChild(partsGrid.gameObject, prefabEpisode);
                UIItemStoryBtn  ib      =   newObj.GetComponent<UIItemStoryBtn>();

                m_partsBtns.Add(ib);
            }
            
            bool bNew = true;

            // The flag passed to Set is false only for the player's current episode in the current
            // chapter.
            if (idx == SelectorData.MyData.CurChapter &&
                SelectorData.MyData.CurEpisode == parts)
                bNew = false;

            NGUITools.SetActive(m_partsBtns[newCounter].gameObject, true);
            // The sheet name is the button's parameter, and OnParts receives it as obj.
            m_partsBtns[newCounter].Set(UIUtil.GetText(SYSTEM_STRING.EPISODE_FMT, parts), NOTIFICATION.STORY_SELECT_PARTS, d.Name, false, bNew);
            m_partsBtns[ newCounter ].name     =   string.Format( "Episode_{0:D8}", 999999999 - parts );
            ++newCounter;
        }

        // Title texture name from the chapter, e.g. chapter 3 gives "storytitle_03".
        imageLoader.LoadTexture("texture_storytitle", string.Format("storytitle_{0:D2}", idx));
        m_lastSelectedChapter = idx;
        partsGrid.Reposition();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_CHAPTER);
    }

    /// <summary>
    /// obj is a sheet name such as "3_2_a". The queue holds it and the name with every "a" replaced
    /// by "b", e.g. "3_2_b".
    /// </summary>
    public void OnParts( object obj )
    {
        string strScript        =   obj.ToString();

        UIStory.s_targetStory.Clear();
        UIStory.s_targetStory.Enqueue( strScript );
        UIStory.s_targetStory.Enqueue( strScript.Replace("a", "b" ) );
        UIStory.s_isRemembrance = false;


        SelectorData.MyData.SelectChapter   =   int.Parse( strScript.Split( new char[] { '_' } )[ 0 ] );
        SelectorData.MyData.SelectPart      =   int.Parse( strScript.Split( new char[] { '_' } )[ 1 ] );

        // 1 equals UIQuest.SUB_SCENE.STORY_DIFFICULT.
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_SUBSCENE, 1 );
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_EPISODE);
    }
}
