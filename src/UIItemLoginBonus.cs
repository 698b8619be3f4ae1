/*
 * Draws one day cell of the login bonus grid, with its day number, its colours by reward state, a
 * taken mark and a reward icon. GetRewarPlayTween switches a cell to the taken look and plays its
 * reward animation.
 */
using UnityEngine;

public class UIItemLoginBonus : MonoBehaviour {
	public const int REWARD_ANI_GRP_IDX = 10003;

	public enum DAILY_REWARD_STATE {
		NONE,
		TODAY,
		TAKED,
	}

	public UILabel			labelDays;
	public UIItemMSReward   sprRewardItem;
	public UISprite			sprBackGround;
	public UISprite 		sprGetMark;
	public UITweenPlayer    m_playTween;

	public Color[]			labelColors;
	public Color[]			bgColors;

	public Vector3 GetIconPos { get { return sprGetMark.transform.position; } }
	public float GetAniDuration { get { return m_playTween.GetDuration(REWARD_ANI_GRP_IDX); } }

	public void SetItem(Reward_Data_Param param, DAILY_REWARD_STATE state)
	{
		// Day numbers repeat from 1 to 8: ID 8 gives 8, and ID 9 gives (8 % 8) + 1 = 1.
		labelDays.text = ((param.ID - 1) % 8 + 1).ToString();

		if(state == DAILY_REWARD_STATE.TAKED) {
			NGUITools.SetActive(sprGetMark.gameObject, true);
		}
		else {
			NGUITools.SetActive(sprGetMark.gameObject, false);
		}

		// The state's enum value indexes both colour arrays (NONE 0, TODAY 1, TAKED 2), so each
		// array needs at least three entries.
		sprBackGround.color = bgColors[(int)state];
		labelDays.color = labelColors[(int)state];

		// For item id 1500034 the icon is built from item_0_main_param instead of the item id.
		if ( param.item_0_id == 1500034) {
			sprRewardItem.SetItem(param.item_0_main_param);
		}
		else {
			sprRewardItem.SetItem(param.item_0_id);
		}
	}

	public void GetRewarPlayTween()
	{
		sprBackGround.color = bgColors[(int)DAILY_REWARD_STATE.TAKED];
		labelDays.color = labelColors[(int)DAILY_REWARD_STATE.TAKED];

		NGUITools.SetActive(sprGetMark.gameObject, true);
		m_playTween.Play(REWARD_ANI_GRP_IDX, true);
	}
}
