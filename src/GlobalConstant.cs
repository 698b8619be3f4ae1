/// <summary>
/// Game-wide tuning values, kept as instance fields so they can be filled from data.
/// </summary>
public class GlobalConstant
{
	/// <summary> 카드 슬롯 </summary>
	public int MAX_CARD_SLOT = 100;
	/// <summary> 덱 슬롯 </summary>
	public int MAX_DECK_COUNT = 20;


	/// <summary> 행동력 회복 시간 (초) </summary>
	public float STAMINA_RECHARGE_TIME = 600; // 10분(600)
	/// <summary> 덱편성조건-시군 </summary>
	public int DECK_MAX_CARD = 24; // 24(최대 시군+결계갯수)
	/// <summary> 덱편성조건-최대 동일 시군 가능수 </summary>
	public int DECK_MAX_SAME_CARD = 4; // 4.
	/// <summary> 덱편성조건-최대 전투지원 </summary>
	public int DECK_MAX_ARTS = 5; // 5.(최대 아츠 가능수)

	/// <summary> 닉네임최소 자 </summary>
	public int NICKNAME_MIN_LENGTH = 2; //2.
	/// <summary> 닉네임 최대 자 </summary>
	public int NICKNAME_MAX_LENGTH = 8; // 8.
	/// <summary> 아이디 최소자 </summary>
	public int ACCOUNT_ID_MIN = 4; // 4.
	/// <summary> 아이디 최대자 </summary>
	public int ACCOUNT_ID_MAX = 20; // 20.
	/// <summary> 암호 최소자 </summary>
	public int ACCOUNT_PASS_MIN = 6; // 6.
	/// <summary> 암호 최대자 </summary>
	public int ACCOUNT_PASS_MAX = 12; // 12.
	/// <summary> 이메일 최대자 </summary>
	public int ACCOUNT_EMAIl_MAX = 30; // 30.
	/// <summary> 계정 가입가능 레벨 </summary>
	public int ACCOUNT_JOIN_LV = 3; // 3.
	/// <summary> 계정 최대레벨 </summary>
	public int ACCOUNT_MAX_LV = 99; // 99.
	/// <summary> 계정 최대 환생수 </summary>
	public int MAX_REBIRTH = 4; // 4.

	/// <summary> 배너 스크롤 시간 </summary>
	public float BANNER_SCROLL_TIME = 2f; // 2.(초당)

	/// <summary> 성장계수 무지개 </summary>
	public float GROWTH_COEFFICIENT_VF = 1.8f;
	/// <summary> 성장계수 금 </summary>
	public float GROWTH_COEFFICIENT_F = 2.3f;
	/// <summary> 성장계수 은 </summary>
	public float GROWTH_COEFFICIENT_S = 2.7f;
	/// <summary> 성장계수 동 </summary>
	public float GROWTH_COEFFICIENT_VS = 1.9f;


}
