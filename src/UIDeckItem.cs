/*
 * Fills one row of the deck list with a deck's order number and its leader card artwork, or shows
 * an empty marker when the deck isn't valid. The row's button carries the order as its event
 * parameter, and its label and enabled state are set separately through SetBtnName.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDeckItem : MonoBehaviour
{
    public UILabel          labelName;      // 단 이름
    public UILabel          labelBtn;
    public UIButtonClick    btnNoti;
    public ImageLoader      texRuriguImage;
    public ImageLoader      texRuriguImageBG;
    public GameObject       goEmpty;
    public List<LrigCardPos>      positions;
    UIButton                m_btn;

    void Awake()
    {
        // SetBtnName uses this cached button, so it must not be called before Awake has run.
        m_btn = btnNoti.gameObject.GetComponent<UIButton>();
    }

    /// <summary>
    /// 리스트에 정보 갱신.
    /// </summary>
    /// <param name="order">리스트 오더 index</param>
    /// <param name="deckInfo">덱 정보</param>
    public void SetInfo(int order, DeckInfo deckInfo)
    {
        // Order is zero-based and shown one-based with three digits, so order 4 becomes "005".
        labelName.text = string.Format("{0:D3}", order + 1);
        // The order travels as a string in the button event, so the receiver has to parse it back.
        btnNoti.m_EventParam = order.ToString();

        if (deckInfo.IsValid)
        {
            CardBase ruligu = SelectorData.MyData.GetCard(deckInfo._ruliguIdx);
            // Artwork and layout are looked up by the base card index, so every variant of the
            // same card shares one illustration and one position entry.
            int baseIdx = UIUtil.GetBaseLrigIdx(ruligu._idx);
            CardUnit_Data_Param c = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(baseIdx, CardUnit_Data_Param.DATA_VERSION.NORMAL);
            LrigCardPos pose = positions.Find((LrigCardPos rhs) => rhs.idx == baseIdx);
            texRuriguImage.LoadTexture("texture_lrigillust",ResPath.GenCardName(CARD_TYPE.RULIGU, c, CARD_IMAGE_TYPE.ILLUST));
            texRuriguImageBG.LoadTexture("texture_lrigillust",ResPath.GenCardName(CARD_TYPE.RULIGU, c, CARD_IMAGE_TYPE.ILLUST));
            // Only the background copy is moved; the foreground image keeps its prefab position.
            texRuriguImageBG.transform.localPosition = pose.card;
            NGUITools.SetActive(goEmpty, false);
        }
        else
        {
            NGUITools.SetActive(goEmpty, true);
            // Releasing both textures stops an empty row from keeping the illustration of the deck
            // it showed before.
            texRuriguImage.ReleaseTexture();
            texRuriguImageBG.ReleaseTexture();
        }
    }

    /// <summary>
    /// 버튼 이름.
    /// </summary>
    public void SetBtnName(string btnName, bool isEnable = true)
    {
        labelBtn.text = btnName;
        m_btn.isEnabled = isEnable;
    }
}
