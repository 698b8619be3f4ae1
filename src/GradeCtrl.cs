/*
 * Shows a grade as a localized rarity label plus a row of stars, lighting the first grade stars
 * and hiding the rest.
 */
using UnityEngine;

public class GradeCtrl : MonoBehaviour
{
	public GameObject[] goStars;
	public UILabel labelGrade;

	public void Set(int grade)
	{
        if(null != labelGrade)
        {
		    // The text is the SYSTEM_STRING found grade steps after CARD_RARITY_C.
		    labelGrade.text = UIUtil.GetText((SYSTEM_STRING)((int)SYSTEM_STRING.CARD_RARITY_C+(int)grade));
        }
        if (goStars.Length > 0)
        {
            // An out-of-range grade is logged but still handled: above the star count it lights
            // every star, below zero it lights none.
            if (grade < 0 || grade > goStars.Length)
            {
                Debug.LogError(grade);
            }

            if (grade >= goStars.Length)
            {
                grade = goStars.Length;
            }

            for (int i = 0; i < grade; ++i)
            {
                goStars[i].SetActive(true);
            }

            // A negative grade skips the first loop and becomes 0 here, so every star is hidden.
            if (grade < 0) grade = 0;
            for (int i = grade; i < goStars.Length; ++i)
            {
                goStars[i].SetActive(false);
            }
        }
	}
}
