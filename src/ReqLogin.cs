/*
 * Logs in and loads the account's state from the reply, with IsEncrypt true. Generate picks a
 * login mode from its arguments and MyData's stored account, and always adds the device, push ID
 * and bundle version. After a successful base.Excute, Excute registers the user with Tapjoy and
 * stores the login key. It then overwrites MyData's profile, currencies, server time, promotion
 * times, battle records, purchase counts and free gacha dates with the server's values.
 */
using LitJson;
using TapjoyUnity;

public class ReqLogin : NetBase
{
    public override bool IsEncrypt
    {
        get
        {
            return true;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.Login_CS packet = new Repo.Login_CS();

        //params width 0
        if (param.Length <= 0)
        {
            //UUID login
            if(string.IsNullOrEmpty(SelectorData.MyData.AccountID))
            {
                // With no arguments, an empty AccountID selects uuidlogin with the device UUID and
                // a blank id and pw. Otherwise, idlogin sends the stored id and password.
                packet.cmd = "uuidlogin";
                packet.uuid = SelectorData.MyData.UUID;
                packet.id = string.Empty;
                packet.pw = string.Empty;
            }
            //ID login(ID기록된 상태에서 재시작)
            else
            {
                packet.cmd = "idlogin";
                packet.uuid = string.Empty;
                packet.id = SelectorData.MyData.AccountID;
                packet.pw = SelectorData.MyData.AccountPass;
            }
        }
        //ID login(최초 로그인)
        else
        {
            // Any arguments mean an explicit id login. Both param[0] and param[1] must be present,
            // since a single argument makes param[1] throw.
            packet.cmd = "idlogin";
            packet.uuid = string.Empty;
            packet.id = param[0].ToString();
            packet.pw = param[1].ToString();
        }

        // The device is always sent as android.
        packet.device = "android";
        packet.push = SelectorData.MyData.PushID;
        packet.version = CurrentBundleVersion.version;

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
		return JsonMapper.ToObject<Repo.Login_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.Login_SC res = m_resData as Repo.Login_SC;

            // Tapjoy gets the uid as text and the level from the same reply.
            TapjoyUnity.Tapjoy.SetUserID(res.uid.ToString());
            TapjoyUnity.Tapjoy.SetUserLevel(res.lv);


            //인증키 보관
            SelectorData.MyData.LoginKey = res.login_key;

            //우선 셀렉터 데이터에 보관해서 처리
            SelectorData.MyData.UID = res.uid; 
            SelectorData.MyData.NickName = res.nick_name; 
            SelectorData.MyData.AccountLevel = res.lv;        
            SelectorData.MyData.AccountExpCur = res.user_exp;
            SelectorData.MyData.Comment = res.intro_text;
            SelectorData.MyData.CSCode = res.cs_code;

            // Currencies are set to absolute values that replace local amounts, unlike the
            // additive updates after a dungeon result.
            SelectorData.MyData.SetCurrency(CURRENCY.SP, res.game_point);
            SelectorData.MyData.SetCurrency(CURRENCY.WM, res.cash_point);            
            SelectorData.MyData.SetCurrency(CURRENCY.ENA, res.lrig_exp);            
            SelectorData.MyData.SetCurrency(CURRENCY.TICKET, res.final_ticket);            
            SelectorData.MyData.ServerTime = res.server_time;
            SelectorData.MyData._faceBookRewardTime = res.facebook_promote;
            SelectorData.MyData._twitterRewardTime = res.twitter_promote;
            // Only the value 1 counts as recommended; final_check follows the same rule below.
            SelectorData.MyData.IsRecommend = res.sns_recommend == 1 ? true : false; 
            //무한의공성전
            ////pre_battle_pt  이전저장한  무한의 공성전의 싸움 점수
            ////final_battle_pt  최종 무한의 공성전의 싸움 점수
            ////final_rank  최종 무한의 공성전의 랭킹
            ////now_final_battle_pt 예선부터 지금까지의 연승수
            SelectorData.MyData.InfiniteBattlPoint = res.pre_battle_pt;
            SelectorData.MyData.InfiniteBattleWinningStreak = res.final_battle_pt;                
            SelectorData.MyData.InfiniteBattleNowWinningStreak = res.now_final_battle_pt;                
            SelectorData.MyData.InfiniteBattleRank = res.final_rank;                
            SelectorData.MyData.IsFinalBattleEntered = res.final_check == 1;
            SelectorData.MyData.SetBuyCount(res.slot_buy, res.deck_buy);
            SelectorData.MyData.SetFreeGaChaDate(CURRENCY.WM, res.wm_free_gacha);
            SelectorData.MyData.SetFreeGaChaDate(CURRENCY.SP, res.sp_free_gacha);


            // Set to true on every successful login.
            SelectorData.MyData.IsShowNotice = true;
        }

        return result;
    }
}
