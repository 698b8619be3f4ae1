/*
 * Gacha request, serialized to JSON through LitJson in ToJson, and a reply carrying the card and
 * skill numbers.
 */
using System.Net.Sockets;

namespace Repo
{
	// TCP 0070 StartGacha_CS
	// - 가챠 1회 요청
	public class StartGacha_CS
	{
		// 가챠 종류
		public string cmd = string.Empty;

		public string ToJson()
		{
			return LitJson.JsonMapper.ToJson(this);
		}
	}

	public class StartGacha_SC : ReceiveBase
	{
		// 넘겨줄 카드 번호 (사운드에 필수 요소)
		public int card_idx;
		// 넘겨줄 스킬 번호 (사운드에 필수 요소)
		public int card_skill;
	}
}
