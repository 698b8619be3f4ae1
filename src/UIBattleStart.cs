/*
 * Shows the pre-battle screen for the stage in SelectorData.InGameData. CR_LoadRes reads the
 * opponent name, portrait, difficulty and three lines of dialogue from the stage tables and
 * prepares a stopped effect. UpdateUI, which relies on that loaded data, types out one random line
 * and shows the streak or time-attack details plus the current deck. The remaining handlers play
 * the effect, step through decks, or return to the scene UIBattle recorded in ComeBackScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBattleStart : UIScene {

	public GameObject effPrefab;
	public Transform transEffect;

	public UILabel labelNPCName;
	public GameObject goExtInfos;

	public string[] diffSpriteNames;
	public UISprite[] difficults;

	public ImageLoader[] imageNPCs;

	public string winFMT;
	public UILabel labelWin;
	public UILabel labelCurDeck;

	public UILabel labelScript;

    public GameObject[] sprites;

	/// <summary>
	/// Added to the script label on first use and reused afterwards.
	/// </summary>
	TypewriterEffect typeWriter;
	UITweenPlayer[] tweenPlayer;

	CommonEffect effect;

	/// <summary>
	/// Deck count captured in UpdateUI; _OnChangeDeck wraps at this value.
	/// </summary>
	int maxDeckNo;
	int diff;

	List<string> scriptList = new List<string>();

    public override IEnumerator CR_LoadRes() {
		GameObject go = Instantiate(effPrefab) as GameObject;
		effect = go.GetComponent<CommonEffect>();
		effect.transform.position = transEffect.position;
		// Stopped right away so it plays only when _OnShowEffect runs.
		effect.Stop(true);

		// Integer division picks the table: 14000123 / 1000000 is 14, so that index is read from
		// the TAC stages table, while any other result reads the regular stages table.
		if((SelectorData.InGameData._StageIdx / 1000000) == 14) {
			TAC_Stages_Data_Param param = SelectorDB.Instance.GetParam<TAC_Stages_Data_Param>(SelectorData.InGameData._StageIdx);
			diff = param.diff;
	
			scriptList.Clear();
			scriptList.Add(param.comment1);
			scriptList.Add(param.comment2);
			scriptList.Add(param.comment3);

			foreach(ImageLoader il in imageNPCs) {
				il.LoadTexture("texture_enemychr", param.chara_res);
			}

			labelNPCName.text = param.chara_name;
		}
		else {
			Stages_Data_Param param = SelectorDB.Instance.GetParam<Stages_Data_Param>(SelectorData.InGameData._StageIdx);
			diff = param.diff;
	
			scriptList.Clear();
			scriptList.Add(param.comment1);
			scriptList.Add(param.comment2);
			scriptList.Add(param.comment3);

			foreach(ImageLoader il in imageNPCs) {
				il.LoadTexture("texture_enemychr", param.chara_res);
			}

			labelNPCName.text = param.chara_name;
		}

		// The first diff sprites take diffSpriteNames[0] and the rest take diffSpriteNames[1].
		// With diff 2 and five sprites, indices 0-1 get the first name and 2-4 the second. diff is
		// assumed to be at most difficults.Length.
		int idx = 0;
		while(idx < diff) {
			difficults[idx].spriteName = diffSpriteNames[0];
			difficults[idx].MakePixelPerfect();
			idx++;
		}

		while(idx < difficults.Length){
			difficults[idx].spriteName = diffSpriteNames[1];
			difficults[idx].MakePixelPerfect();
			idx++;
		}

		yield return new WaitForSeconds(0.3f);
    }

	IEnumerator CT_ShowNPCScript(float delay, int idx) {
		labelScript.text = string.Empty;
		// The label is hidden for the delay, so the line appears only when the typewriter is reset
		// and starts typing it.
		if(typeWriter == null) {
			typeWriter = labelScript.gameObject.AddComponent<TypewriterEffect>();
		}

		labelScript.text = scriptList[idx];
		NGUITools.SetActive(labelScript.gameObject, false);

		yield return new WaitForSeconds(delay);

		NGUITools.SetActive(labelScript.gameObject, true);
		typeWriter.ResetToBeginning();
	}

	public override void UpdateUI() {
		base.UpdateUI();

		// Random.Range with integers excludes the upper bound, so one of the lines loaded by
		// CR_LoadRes is picked; that list must be filled before this runs.
		StartCoroutine(CT_ShowNPCScript(1.0f, Random.Range(0, scriptList.Count)));

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, true);
		NGUITools.SetActive(goExtInfos, (SelectorData.InGameData._BattleType == BATTLE_TYPE.FINAL));

		if(SelectorData.InGameData._BattleType == BATTLE_TYPE.TIMEATTACK) {
			NGUITools.SetActive(sprites[0], true);
			NGUITools.SetActive(sprites[1], false);

			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.TIME_ATTACK_CHALLENGE, false);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 10);
		} else {
			labelWin.text = string.Format(winFMT, SelectorData.MyData.InfiniteBattleNowWinningStreak);

			NGUITools.SetActive(sprites[0], false);
			NGUITools.SetActive(sprites[1], true);

			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.MUGEN_BATTLE, false);
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 9);
		}

		// The stored index is zero-based but shown one-based with three digits: index 0 reads
		// "001".
		labelCurDeck.text = string.Format("{0:D3}", SelectorData.MyData.CurDeckIndex + 1);
		maxDeckNo = SelectorData.MyData.ValidDeckCount;
    }

    public override void DisableUI() {
    }

	public void _OnShowEffect() {
		// Time-attack battles never play the effect here.
		if(SelectorData.InGameData._BattleType != BATTLE_TYPE.TIMEATTACK) {
			effect.Play(true);
		}
	}

	public void _OnBack() {
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SelectorData.MyData.ComeBackScene);
		AudioController.PlayMusic("bgm_002");
	}

	void _OnChangeDeck() {
		SelectorData.MyData.CurDeckIndex++;
		// Wraps to the first deck: with three valid decks, index 2 advances to 3, resets to 0 and
		// shows "001".
		if(SelectorData.MyData.CurDeckIndex >= maxDeckNo) {
			SelectorData.MyData.CurDeckIndex = 0;
		}

		labelCurDeck.text = string.Format("{0:D3}", SelectorData.MyData.CurDeckIndex + 1);
	}
}
