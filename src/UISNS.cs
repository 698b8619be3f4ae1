/*
 * Screen where the player shares a promotion on Facebook or Twitter for a reward. _OnGoSNS builds
 * the post from data table rows and hands it to the platform's manager; a successful post sends a
 * promotion request carrying the network's enum value; a zero result opens the reward pop-up; and
 * confirming it stamps the reward time and updates both reward rows. m_curSNS carries which
 * network was used from the post callback through to the reward handler.
 */
using System;
using UnityEngine;
using Facebook;
using LitJson;

public class UISNS : UIScene
{
    public UISNSReward[] rewards;
    SNS m_curSNS = SNS.FACEBOOK;
    /// <summary>
    /// The explicit values 12 and 13 are what the promotion request sends.
    /// </summary>
    public enum SNS
    {
        FACEBOOK = 12,
        TWITTER = 13,
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Asks the background controller to switch to background 3.
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] { 3 });

        // Each row gets the negation of its own enable flag, plus whether both networks are
        // enabled.
        bool isBoth = SelectorData.MyData.IsFacebookRewardEnable && SelectorData.MyData.IsTwitterRewardEnable;
        rewards[0].Set(SNS.FACEBOOK, !SelectorData.MyData.IsFacebookRewardEnable, isBoth);
        rewards[1].Set(SNS.TWITTER, !SelectorData.MyData.IsTwitterRewardEnable, isBoth);
    }

    public override void DisableUI()
    {
    }

    void _OnGoSNS(object obj)
    {
        // Parsed from the button's event string, so it may hold a name or 12 or 13; any other text
        // makes Enum.Parse throw.
        SNS sns = (SNS)Enum.Parse(typeof(SNS), obj.ToString());
        switch (sns)
        {
            case SNS.FACEBOOK:
                {
                    SNS_Data_Param param = SelectorDB.Instance.GetParam<SNS_Data_Param>(2001001, SNS_Data_Param.DATA_VERSION.NORMAL);
                    // The integer form of Random.Range excludes the maximum, so the text index
                    // runs from messageStartIdx to messageEndIdx minus one.
                    string message  = UIUtil.GetTextFromIdx(UnityEngine.Random.Range(param.messageStartIdx, param.messageEndIdx));
                    FBManager.Instance.FeedLink = param.feedUrl;
                    // The caption column fills both the link name and the caption.
                    FBManager.Instance.FeedLinkName = param.caption;
                    FBManager.Instance.FeedLinkCaption = param.caption;
                    FBManager.Instance.FeedLinkDescription = message;

                    FBManager.Instance.CallFBFeed(_FnFeed);
                }
                break;
            case SNS.TWITTER:
                {
                    SNS_Data_Param param = SelectorDB.Instance.GetParam<SNS_Data_Param>(2002001, SNS_Data_Param.DATA_VERSION.NORMAL);
                    string message = UIUtil.GetTextFromIdx(UnityEngine.Random.Range(param.messageStartIdx, param.messageEndIdx));
                    string tag = string.Empty;
                    // Empty entries are skipped, so tags "a,,b" give " #a #b", and the post reads
                    // "message url  #a #b".
                    string[] tags = param.tag.Split(',');
                    foreach (var item in tags)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            tag += " #" +  item;
                        }
                    }
                    TWManager.Instance.PostStatusUpdate(message + " " + param.feedUrl + " " + tag, _FnTWFeed);


                }
                break;
        }
    }

    void _FnTWFeed(string result)
    {
        // An empty result string counts as a successful tweet; any other text ends the flow with
        // no request.
        if (string.IsNullOrEmpty(result))
        {
            {
                m_curSNS = SNS.TWITTER;
                NetManager.Instance.Send(eReq.SnsPromote, _ResSnsPromotion, (int)m_curSNS);
            }
        }
        else
        {
        }
    }

    void _FnFeed(FBResult result)
    {
        // A feed that reports an error, or one the user cancelled, sends no request.
        if (result.Error != null)
        {
            Debug.LogError("Login Error:\n" + result.Error);
        }
        else
        {
            FaceBookFeedResult data = JsonMapper.ToObject<FaceBookFeedResult>(result.Text);
            if (data.cancelled != true)
            {
                m_curSNS = SNS.FACEBOOK;
                NetManager.Instance.Send(eReq.SnsPromote, _ResSnsPromotion, (int)m_curSNS);
            }
            else
            {
            }
        }
    }

    public class FaceBookFeedResult
    {
        public bool cancelled = false;
        public string id = string.Empty;
    }


    void _ResSnsPromotion(int result)
    {
        // Any nonzero result ends the flow silently without a reward pop-up.
        if (result != 0)
        {
            return;
        }
        UIPopupMSReward popup = UIManager.Instance.GetPopupUI<UIPopupMSReward>();
        popup.SetItem("SNS", UIUtil.GetText(SYSTEM_STRING.SNS_REWARD_DESC), SelectorData.MyData.RewardItemId, _FnRewardOK);
    }

    void _FnRewardOK()
    {
        // m_curSNS was set just before the promotion request, so it names the network that earned
        // this reward.
        switch (m_curSNS)
        {
            case SNS.FACEBOOK:
                {
                    // 버튼 갱신.
                    SelectorData.MyData._faceBookRewardTime = SelectorData.MyData.ServerTime;
                    // The network that paid out is marked taken and the other row is marked not
                    // taken.
                    rewards[0].Take(true);
                    rewards[1].Take(false);
                }
                break;
            case SNS.TWITTER:
                {
                    // 버튼 갱신.
                    SelectorData.MyData._twitterRewardTime = SelectorData.MyData.ServerTime;
                    rewards[0].Take(false);
                    rewards[1].Take(true);
                }
                break;
        }
    }
}
