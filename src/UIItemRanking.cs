/*
 * Shows one ranking row through the configured rank and point format strings.
 */
using UnityEngine;

public class UIItemRanking : MonoBehaviour {
	private const int HIGH_RANK = 3;

	public UILabel labelRank;
	public UILabel labelUserName;
	public UILabel labelWinPoint;

	public Color[] rankColors;
	public Color myColor;

	public string rankFormat = string.Empty;
	public string winpointFormat = string.Empty;

	public void Set(int _rank, string _name, int _point, bool isMe = false) {
		labelRank.text = string.Format(rankFormat, _rank);
		labelUserName.text = _name;
		labelWinPoint.text = string.Format(winpointFormat, _point);
        // The player's own row is named "Item_00000000", and others use the eight-digit rank, such
        // as "Item_00000007".
        name = string.Format("Item_{0:D8}", (isMe ? 0 : _rank)); 
	}
}
