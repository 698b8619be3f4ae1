using UnityEngine;

/// <summary>
/// One odds row of the booster line-up popup: the rarity and its pull chance.
/// </summary>
public class UIItemChance : MonoBehaviour
{
	public GradeCtrl grade;
	public UILabel labelChance;
	/// <summary>
	/// {0} is the probability as the Gacha_Data row gives it.
	/// </summary>
	public string chanceFormat = "{0}%";

	public void Set(int rarity, float probability)
	{
		// Grades count from 1, rarities from 0, as on the card illustration.
		grade.Set(rarity + 1);
		labelChance.text = string.Format(chanceFormat, probability);
	}
}
