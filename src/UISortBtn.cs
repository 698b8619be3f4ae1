using UnityEngine;

/// <summary>
/// 정렬 버튼 (UIDeckSortPopup). Its UIButtonClick carries the same CARD_SORT name as m_EventParam.
/// </summary>
public class UISortBtn : MonoBehaviour
{
	[SerializeField]
	CARD_SORT m_sort;

	public UILabel labelNum;		///< priority in a multi sort
	public GameObject goSelected;

	public CARD_SORT Sort { get { return m_sort; } }

	/// <summary>
	/// num 0 shows no number.
	/// </summary>
	public void SetNum(int num, bool selected)
	{
		NGUITools.SetActive(goSelected, selected);
		NGUITools.SetActive(labelNum.gameObject, num > 0);
		labelNum.text = num.ToString();
	}
}
