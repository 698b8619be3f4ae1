/*
 * Shows one SNS reward, with its banner texture, a taken mark and a feed button whose enabled
 * state is set by the caller.
 */
using UnityEngine;

public class UISNSReward : MonoBehaviour {

	public ImageLoader	texRewardImage;

	public GameObject	goTaked;

	public UIButton		feedBtn;

	public UIRewardCard	rewardCard;

	public void Set(UISNS.SNS snsType, bool _isTaked, bool _enable) {

		// The texture name is "sns_" followed by the SNS enum name in lower case.
		texRewardImage.LoadTexture("texture_banner", "sns_" + snsType.ToString().ToLower());

		NGUITools.SetActive(goTaked, _isTaked);
		feedBtn.isEnabled = _enable;
	}

	public void Take(bool showTakeIcon)
	{
		feedBtn.isEnabled = false;// isEnable = false는 먹히질 않아서 UIButton의 isEnabled == false로 처리
		NGUITools.SetActive(goTaked, showTakeIcon);

		if(showTakeIcon)
		{
			// Inactive children are included, and each tween restarts from the beginning, so the
			// taken mark animates again on every take.
			UITweener[] effects = goTaked.GetComponentsInChildren<UITweener>(true);
			foreach(UITweener tweener in effects)
			{
				tweener.ResetToBeginning();
				tweener.PlayForward();
			}
		}
	}
}
