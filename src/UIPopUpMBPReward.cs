/*
 * Builds the preliminary reward popup. It adds one item per Preliminary sheet row and lays out the
 * list. It also shows the player's points, the points left until the first row whose PT is above
 * them ("-" if there is none), and the ticket count.
 */
using UnityEngine;

public class UIPopUpMBPReward : UIPopUp
{

	public GameObject prefabItem;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UILabel labelPoint;
	public UILabel labelNextRewardPoint;
	public UILabel labelFinalTicket;

	public override void UpdateUI()
	{
		Reward_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Preliminary"); 

		Reward_Data_Param nextRewardParam = null;
		for(int i = 0; i < sheet.list.Count; ++i)
		{			
			Reward_Data_Param newParam = sheet.list[i];
			Reward_Data_Param nextParam = i < sheet.list.Count-1 ? sheet.list[i+1] : null;
			
			GameObject go = NGUITools.AddChild(grid.gameObject,prefabItem);
			UIItemMBReward item = go.GetComponent<UIItemMBReward>();
			item.SetReward(BATTLE_REWARD.PRELIMINARY,newParam,nextParam);			
			
			// Only the first qualifying row in sheet order is kept, so a later row with a higher
			// PT does not replace it.
			if(nextRewardParam == null && newParam.PT > SelectorData.MyData.InfiniteBattlPoint)
				nextRewardParam = newParam;
		}
		
		grid.Reposition();
		scrollView.ResetPosition();
		
		labelPoint.text = UIUtil.GetText(SYSTEM_STRING.POINT, SelectorData.MyData.InfiniteBattlPoint);
		
		if(nextRewardParam == null)
			labelNextRewardPoint.text = "-";
		else
			labelNextRewardPoint.text= UIUtil.GetText(SYSTEM_STRING.POINT, nextRewardParam.PT- SelectorData.MyData.InfiniteBattlPoint);
		
		labelFinalTicket.text = SelectorData.MyData.GetCurrency(CURRENCY.TICKET).ToString();
	}
	
	
	public override void DisableUI()
	{
	}
	
}
