using UnityEngine;
using LitJson;

/// <summary>
/// 게임 시작 (로그인 우선)
/// </summary>
public class ReqStartLogin : NetBase
{
    public override bool IsEncrypt {
        get {
            return true;
        }
    }

    public ReqStartLogin()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.StartLogin_CS cs = new Repo.StartLogin_CS();
		cs.cmd = "start_login";
		cs.uuid = (SelectorData.MyData.firstData.UUID = UIUtil.GetUniqueID());
		
		cs.push = SelectorData.MyData.PushID;
		// 아니메루 꾸미기
		cs.attribute = SelectorData.MyData.firstData.lrigAtt;

		cs.nickname = SelectorData.MyData.NickName;

		// gatcha
		cs.gacha_card_idx = SelectorData.MyData.firstData.cardIdx;
		cs.gacha_card_skill = SelectorData.MyData.firstData.cardSkillIdx;

#if UNITY_ANDROID
        cs.device = "android";
#else
        cs.device = "ios";
#endif
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.StartLogin_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.StartLogin_SC SC = m_resData as Repo.StartLogin_SC;
			// 로그인 키 저장
			SelectorData.MyData.LoginKey = SC.login_key;
			// UID
			SelectorData.MyData.UID = SC.uid;
			// 닉네임
			SelectorData.MyData.NickName = SC.nick_name;
			// 계정레벨
			SelectorData.MyData.AccountLevel = SC.lv;
			// 계정 경험치
			SelectorData.MyData.AccountExpCur = SC.user_exp;
			// 자기소개
			SelectorData.MyData.Comment = SC.intro_text;
			// 이용코드
			SelectorData.MyData.CSCode = SC.cs_code;
			// 게임 포인트 (SP)
			SelectorData.MyData.SetCurrency(CURRENCY.SP,SC.game_point);
			// 왤캐쉬 포인트 (WM)
			SelectorData.MyData.SetCurrency(CURRENCY.WM,SC.cash_point);
			// 루리구 경험치 (ENA)
			SelectorData.MyData.SetCurrency(CURRENCY.ENA,SC.lrig_exp);
			// 티켓
			SelectorData.MyData.SetCurrency(CURRENCY.ENA,SC.lrig_exp);
			SelectorData.MyData.SetCurrency(CURRENCY.TICKET,SC.final_ticket);
			// Time
			SelectorData.MyData.ServerTime = SC.server_time;
			// SNS Reward
			SelectorData.MyData._faceBookRewardTime = SC.facebook_promote;
			SelectorData.MyData._twitterRewardTime = SC.twitter_promote;
			// SNS 추천 여부
			SelectorData.MyData.IsRecommend = (SC.sns_recommend == 1 ? true : false);
// 무한의 탑
SelectorData.MyData.InfiniteBattlPoint = SC.pre_battle_pt;
SelectorData.MyData.InfiniteBattleWinningStreak = SC.final_battle_pt;
SelectorData.MyData.InfiniteBattleRank = SC.final_rank;
SelectorData.MyData.IsFinalBattleEntered = SC.final_check == 1 ? true : false;
SelectorData.MyData.SetBuyCount(SC.slot_buy,SC.deck_buy);
			// 마지막으로 서버로부터 받은 공지사항 보여주기
			SelectorData.MyData.IsShowNotice = true;
			// UUID 저장
			SelectorData.MyData.UUID = SelectorData.MyData.firstData.UUID;
			// 신규 유저
 			SelectorData.MyData.IsNewbie = true;
		}
		
		
		return bFlag;
	}
}
