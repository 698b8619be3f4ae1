/*
 * Displays one ranking row, renaming its GameObject by rank and using a separate label for the top
 * three.
 */
using UnityEngine;

public class UIItemMBRank : MonoBehaviour {

	public UILabel labelTopRank;
	public UILabel labelRank;
	public UILabel labelUserName;
	public UILabel labelScore;

	public string fmtTop3;
	public string fmtRank;
	public string fmtScore;

	public void Set(int _rank, string _userName, int _bestScore, bool isMe = false) {
        // Ten-digit zero padding makes name order follow rank order: rank 12 becomes
        // "RankingItem_0000000012".
        name = string.Format("RankingItem_{0:D10}", _rank);

        // Any rank of 3 or less, 0 included, uses the top-rank label and hides the normal one.
        if (_rank <= 3) {
			NGUITools.SetActive(labelTopRank.gameObject, true);
			NGUITools.SetActive(labelRank.gameObject, false);
			labelTopRank.text = string.Format(fmtTop3, _rank);
		}else {
			NGUITools.SetActive(labelTopRank.gameObject, false);
			NGUITools.SetActive(labelRank.gameObject, true);
			labelRank.text = string.Format(fmtRank, _rank);
		}

		labelUserName.text = _userName;
		labelScore.text = string.Format(fmtScore, _bestScore);
	}
}
