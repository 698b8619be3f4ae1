using UnityEngine;

/// <summary>
/// 카드 상세 정보 패널의 기반 Class (UIDetailRuligu, UIDetailShuguni, UIDetailShuguni2, UIDetailArts).
/// Fills the panel from an owned card, or from a table index for a card that is not owned (line-ups,
/// lrig select), which shows level 1 values.
/// </summary>
public abstract class UIDetailInfo : MonoBehaviour
{
	public abstract void Open(CardBase cardBase);

	public abstract void Open(int idx);
}
