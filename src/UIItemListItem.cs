using UnityEngine;

/// <summary>
/// One row of the owned item list: the item's icon, name, description and count.
/// </summary>
public class UIItemListItem : MonoBehaviour
{
	public UISprite sprIcon;
	public UILabel labelName;
	public UILabel labelDesc;
	public UILabel labelCount;
	public string countFormat = "x{0}";

	public void SetItem(Repo.ItemInven_SC.ItemData item)
	{
		labelCount.text = string.Format(countFormat, item.item_cnt);

		Item_Data_Param param = SelectorDB.Instance.GetParam<Item_Data_Param>(item.item_idx);
		// An item missing from the table keeps its count and shows its index as the name.
		if (param == null)
		{
			Debug.LogError(string.Format("Invalid Item IDX({0})!!", item.item_idx));
			labelName.text = item.item_idx.ToString();
			labelDesc.text = string.Empty;
			return;
		}

		sprIcon.spriteName = param.item_img;
		sprIcon.MakePixelPerfect();
		labelName.text = param.name;
		labelDesc.text = param.description_jp;
	}
}
