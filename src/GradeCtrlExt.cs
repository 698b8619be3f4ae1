/*
 * Works like GradeCtrl without the label, but also places the lit stars in a row centred on x = 0,
 * itemSpace apart; Play has an empty body.
 */
using UnityEngine;

public class GradeCtrlExt : MonoBehaviour
{
	public GameObject[] goStars;
	public UITweenPlayer tweenPlayer;
	public float itemSpace = 10.0f;
	public void Set(int grade )
	{
		if(grade < 0 || grade > goStars.Length)
		{
			Debug.LogError(grade);
		}
		if(grade >= goStars.Length)
		{
			grade = goStars.Length;
		}
		
		// Example: grade 3 and itemSpace 10 give a start of -10, so the stars sit at -10, 0 and
		// 10.
		Vector3 startPos = new Vector3(- (grade-1) * itemSpace * 0.5f, 0.0f, 0.0f);
		for(int i = 0; i < grade; ++i)
		{
			goStars[i].SetActive(true);
			goStars[i].transform.localPosition = startPos + new Vector3(itemSpace * i, 0.0f, 0.0f);
		}
		// A negative grade skips the placement loop, then every star is hidden.
		if(grade < 0) grade = 0;
		for(int i = grade; i < goStars.Length; ++i)
		{
			goStars[i].SetActive(false);
		}
	}

	public void Play(int grpIdx)
	{
	}
}
