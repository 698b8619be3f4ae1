
/// <summary>
/// Named integer codes, with UNKNOWN at -1 and a main block counting upward from 1000000 to
/// 1000415. A separate block starting at 4000001 holds the MS_ members, so the two ranges cannot
/// collide. CARD_RARITY_C reuses RARITY_NORMAL's value and CURRENCY_SP reuses
/// CURRENCY_SELECTOR_POINT's value. These pairs are equal, so a switch cannot list both names of a
/// pair as separate cases. ToString on such a value may return either name. Every other member has
/// an explicit number, so inserting or reordering members leaves existing values unchanged.
/// </summary>
public enum SYSTEM_STRING
{
	UNKNOWN = -1,

	HOME				= 1000000,
	QUEST				= 1000001,
	BATTLE				= 1000002,
	DECK				= 1000003,
	SHOP				= 1000004,

	FRIEND				= 1000005,
	MENU				= 1000006,

	MSG_OK				= 1000007,
	MSG_CANCEL			= 1000008,

	NOTICE				= 1000009,
 
	REPAIRRING                     = 1000010,
	STAMINA                     = 1000011,

	CARD_BINDER                    = 1000012,
	RECHARGE_TIME                  = 1000013,

	DECK_EDIT                    = 1000014,

	CARD_LIST                    = 1000015,

	LRIG_MANAGE                    = 1000016,
	SIGN_MANAGE                    = 1000017,
	ARTS_MANAGE                    = 1000018,
	SPELL_MANAGE                    = 1000019,
	CARD_AMOUNT                    = 1000020,

	DECK_MODE_TEXT                    = 1000021,
	LRIG                    = 1000022,
	ARTS                    = 1000023,
	COLOR_FONT                    = 1000024,
	SIGN_N_SPELL                    = 1000025,

	RETURN                    = 1000026,
	DISPLAY_SWITCH                    = 1000027,
	SORT                    = 1000028,
	COMPLETE                    = 1000029,
	SIGN                    = 1000030,
	SPELL                    = 1000031,

	ORGANIZATION                    = 1000032,
	STORY_NAME                    = 1000033,
	CHAPTER                    = 1000034,
	COMMING_SOON                    = 1000035,
	OPEN_DATE                    = 1000036,

	DATE_START                    = 1000037,
	DATE_END                    = 1000038,
	WIN                    = 1000039,
	REWARD_LIST                    = 1000040,
	OWNED_POINT                    = 1000041,
	TO_NEXT_REWARD                    = 1000042,

	JOIN_MAIN                    = 1000043,

	TOURNAMENT_COUNT                    = 1000044,

	JOIN_QUALIFYING                    = 1000045,
	RETIRE                    = 1000046,

	CHANGE_NICK                    = 1000047,
	CHANGE_PASS                    = 1000048,
	SELECTOR_ID_SHOW                    = 1000049,
	ITEM                    = 1000050,
	WIXROS_MEDAL                    = 1000051,

	CARD_PURCHASE                    = 1000052,
	EXTENSION                    = 1000053,
	PRECAUTIONS                    = 1000054,
	SP_TRANSATIONS                    = 1000055,
	WMEDAL_LIST                    = 1000056,

	TERMS                    = 1000057,
	CONTACT_US_CR                    = 1000058,
	Q_A                    = 1000059,
	CONTACT_US                    = 1000060,

	FACEBOOL                    = 1000061,
	POST                    = 1000062,
	RARITY_CLONE                    = 1000063,
	STAR                    = 1000064,
	CARD_NAME                    = 1000065,

	TWITTER                    = 1000066,
	TWEETS                    = 1000067,

	THE_ENTIRE                    = 1000068,
	NEW                    = 1000069,
	LIMITED_DAY                    = 1000070,
	RED                    = 1000071,
	OF				= 1000072,
	EVOL_MATERIAL                    = 1000073,
	GET_ITEM                    = 1000074,

	LIMITED_EVENT                    = 1000075,

	EVENT_LOGO                    = 1000076,
	EVENT_DATE                    = 1000077,
	CONSUME_STP                    = 1000078,
	EPISODE_NAME                    = 1000079,

	LOGIN_BONUS                    = 1000080,
	LOGIN_NOW_LUXURY_ITEM                    = 1000081,
	RECEIVE                    = 1000082,
	SORT2                    = 1000083,

	STRENGTH                    = 1000084,
	EVOLUTION                    = 1000085,
	REBIRTH                    = 1000086,
	SELL                    = 1000087,
	PROTECTION                    = 1000088,

	TRASH                    = 1000089,
	POSSESSION                    = 1000090,
	NEED                    = 1000091,
	NEXT_LEVEL                    = 1000092,
	REBIRTH2                    = 1000093,
	ARROW                    = 1000094,

	EXP                    = 1000095,
	LV                    = 1000096,

	START						= 1000097,
	DECISION                    = 1000098,

	TERMS_CR                    = 1000099,
	DISAGREE                    = 1000100,
	AGREE                    = 1000101,

	SELECT_DECK                    = 1000102,
	THE_DECK                    = 1000103,
	PLEASE_SELECT                    = 1000104,
	CHANGE                    = 1000105,

	ENTER_SELECTOR_NAME                    = 1000106,
	NEW_SELECTOR_NAME                    = 1000107,
	SELECTOR_NAME                    = 1000108,
	CURRENT_SELECTOR_NAME                    = 1000109,

	ITEM_LIST_A                    = 1000110,
	ITEM_LIST_B                    = 1000111,
	SELECTOR_ID                    = 1000112,
	SELECTOR_DISPLAY                    = 1000113,

	INPUT_PASS                    = 1000114,
	DEVICE_PASS                    = 1000115,
	INPUT_PASS2                    = 1000116,
	INPUT_PASS2_CON                    = 1000117,
	DEVICE_CODE                    = 1000118,
	SELECTOR_INFO                    = 1000119,

	CARD_BOOK                    = 1000120,
	RECALL_STORY                    = 1000121,
	SERIAL_INPUT                    = 1000122,

	HELP                    = 1000123,
	TUTORIAL                    = 1000124,
	OPTION                    = 1000125,
	SNS                    = 1000126,

	VARIOUS_SETTING                    = 1000127,
	MUSIC                    = 1000128,
	SFX                    = 1000129,
	PUSH_NOTI                    = 1000130,
	OFF                    = 1000131,
	VIBRATION                    = 1000132,
	ON                    = 1000133,

	NORMAL                    = 1000134,
	LEVEL                    = 1000135,
	RECOVERY_WP                    = 1000136,
	ARTS_COST                    = 1000137,
	COST                    = 1000138,
	EFFECT                    = 1000139,
	CONDITION                    = 1000140,
	ATTACKER                    = 1000141,
	SKILL                    = 1000142,
	TRIGGER                    = 1000143,
	ACQUISITION                    = 1000144,
	CARD_SELL_CONFIRM1                    = 1000145,
	CARD_SELL_CONFIRM2                    = 1000146,

	MSG_NO                    = 1000147,
	MSG_YES                    = 1000148,
	LEVEL_SHOW                    = 1000149,
	SUCCESS_RATE                    = 1000150,
	SPELL_UP_CONFIRM1                    = 1000151,
	SPELL_UP_CONFIRM2                    = 1000152,
	LEVELUP                    = 1000153,
	COUNT_PER_MAX                    = 1000154,
	ATTACK                    = 1000155,
	DEFENCE                    = 1000156,
	SKILL_LEVEL                    = 1000157,
	SPELL_EFFECT_DESC                    = 1000158,
	RATE_OF_CLIMB                    = 1000159,
	SECOND                    = 1000160,
	SECOND_ADDED                    = 1000161,
	EFFECT_TIME                    = 1000162,
	DISPLAY_RODER                    = 1000163,
	LEVEL_POINT                    = 1000164,
	RARITY                    = 1000165,
	ATTR                    = 1000166,
	STAMINA_LEVEL                    = 1000167,
	GET_ORDER                    = 1000168,
	SKILL_LV                    = 1000169,
	ATTACK_TYPE                    = 1000170,

	BUY                    = 1000171,
	BOOSTER_PACK_LINEUP                    = 1000172,
	EFFECT_CONTENT                    = 1000173,
	PRICE                    = 1000174,
	WM_AMOUNT                    = 1000175,

	START2                    = 1000176,
	DECK_NAME                    = 1000177,
	CHAPTER_NUMBER                    = 1000178,
	SCRIPT                    = 1000179,
	POSITION                    = 1000180,
	COUNT_WIN                    = 1000181,
	AMOUNT                    = 1000182,
	LV_LEVEL                    = 1000183,
	CONNECTING_SERVER                    = 1000184,
	GET_ACCOUNT_INFOS                    = 1000185,

	CONTACT_US_DESC                    = 1000186,
	TERMS_DESC                    = 1000187,
	LEADER_SKILL                    = 1000188,
	RARITY_NORMAL                    = 1000189,
	RARITY_MAGIC                    = 1000190,
	RARITY_RARE                    = 1000191,
	RARITY_UNIQUE                    = 1000192,
	RARITY_LEGEND                    = 1000193,
	CARD_RARITY_C                    = RARITY_NORMAL,
	DECK_SELECT                    = 1000194,
	DECK_NEW                    = 1000195,
	DECK_EMPTY                    = 1000196,
	PRELIMINARY_CR                    = 1000197,
	FINAL_CR                    = 1000198,
	TERMS_MSG_TITLE                    = 1000199,

	TERMS_MSG_DESC                    = 1000200,
	RECHARGE_STAMINA                    = 1000201,
	FINAL_DATE                    = 1000202,
	PRELIMINARY_DATE                    = 1000203,
	SUNDAY                    = 1000204,
	MONDAY                    = 1000205,
	TUESDAY                    = 1000206,
	WEDNESDAY                    = 1000207,
	THURSDAY                    = 1000208,
	FRIDAY                    = 1000209,
	SATURDAY                    = 1000210,
	SUNDAY_REWARD                    = 1000211,
	MONDAY_REWARD                    = 1000212,
	TUESDAY_REWARD                    = 1000213,
	WEDNESDAY_REWARD                    = 1000214,
	THURSDAY_REWARD                    = 1000215,
	FRIDAY_REWARD                    = 1000216,
	SATURDAY_REWARD                    = 1000217,
	LRIG_MANAGE_DESC                    = 1000218,
	SIGN_MANAGE_DESC                    = 1000219,
	ARTS_MANAGE_DESC                    = 1000220,

	SPELL_MANAGE_DESC                    = 1000221,
	CARD_LIST_DESC                    = 1000222,
	BATTLE_MODE                    = 1000223,
	BATTLE_MODE_DESC                    = 1000224,
	LRIG_EVOL                    = 1000225,
	LRIG_EVOL_DESC                    = 1000226,
	LRIG_UPGRADE                    = 1000227,
	LRIG_UPGRADE_DESC                    = 1000228,
	SIGN_UP_N_REBIRTH                    = 1000229,
	SIGN_UP_N_REBIRTH_DESC                    = 1000230,
	SNS_LINK                    = 1000231,
	SPECIAL_OFFER                    = 1000232,
	PLAYER_INFO                    = 1000233,
	PLAYER_INFO_DESC                    = 1000234,

	DAILY_QUEST                    = 1000235,
	DAILY_QUEST_DESC                    = 1000236,
	EVENT_QUEST                    = 1000237,
	EVENT_QUEST_DESC                    = 1000238,
	QUEST_DESC                    = 1000239,
	STORY_QUEST                    = 1000240,
	STORY_QUEST_DESC                    = 1000241,
	CARD_BUY                    = 1000242,
	WIXROS_MEDAL_BUY                    = 1000243,
	SHOPING                    = 1000244,
	CARD_BINDER_DECK_SLOT_BUY                    = 1000245,
	STORY_RECALLS                    = 1000246,
	STORY_RECALLS_DESC                    = 1000247,
	STORY_SELECT                    = 1000248,
	STORY_SELECT_DESC                    = 1000249,
	LOBBY_EVENT_DATE                    = 1000250,

	NICKNAME_ERR_BANNEDWORD = 1000251,
	NICKNAME_ERR_LENGTH = 1000252,
	NICKNAME_ERR_DUPLICATION = 1000253,

	COLOR_LIMIT_BLUE = 1000254,
	COLOR_LIMIT_RED = 1000255,
	COLOR_LIMIT_GREEN = 1000256,
	COLOR_LIMIT_WHITE = 1000257,
	COLOR_LIMIT_BLACK = 1000258,
	COLOR_LIMIT_NONE = 1000259,

	NOT_ENOUGH_CURRENCY = 1000260,

	EVOUTION_CONFIRM = 1000261,
	EVO_NOT_ENOUGH_EVOL_MATERIAL = 1000262,
	NOT_ENOUGH_LEVEL = 1000263,
	EVO_NOT_ENOUGH_LEVEL_DESC = 1000264,
	SELECT_SKILL_CONFIRM_TITLE = 1000265,
	SELECT_SKILL_CONFIRM = 1000266,
	CANT_UPGRADE = 1000267,
	UPGRADE_CONFIRM = 1000268,
	REBIRTH_CONFIRM = 1000269,
	REB_NOT_ENOUGH_EVOL_MATERIAL = 1000270,
	REB_NOT_ENOUGH_LEVEL_DESC = 1000271,

	CURRENCY_SELECTOR_POINT = 1000272,
	CURRENCY_WIXOSS_MEDAL = 1000273,
	CURRENCY_GOLD_TICKET = 1000274,
	CURRENCY_ENA = 1000275,
	CURRENCY_STAMINA = 1000276,
	CURRENCY_SP = CURRENCY_SELECTOR_POINT,

	SKILL_EFFECT = 1000277,

	ACCOUNT_JOIN = 1000278,
	ACCOUNT_JOIN_DESC = 1000279,

	NETWORK = 1000280,

	CHANGE_DEVICE = 1000281,

	PRELIMINARY_REWARD = 1000282,
	FINAL_REWARD = 1000283,
	RANK_REWARD = 1000284,
	PRELIMINARY_POINT = 1000285,
	FINAL_WINNIG = 1000286,
	MESSAGE_BASIC = 1000287,
	ALL = 1000288,
	RELEASE_ALL = 1000289,

	CAHNGE_NICK_RESULT = 1000290,
	CARD_SELL_CONFIRM3 = 1000291,
	PATH_NEED = 1000292,
	DOWNLOAD_RESOURCE = 1000293,
	CHECK_RES_VERSION = 1000294,
	BUY_ITEM_CONFIRM = 1000295,

	CANT_BUY_DECK = 1000296,
	CANT_BUY_CARD_SLOT = 1000297,
	EXTENDED_CARD_SLOT = 1000298,
	ADDED_NEW_DECK = 1000299,
	RECHARGED_STAMINA = 1000300,
	NOT_ENOUGH_CARD_SLOT = 1000301,

	ELEMENTAL_WHITE = 1000302,
	ELEMENTAL_RED = 1000303,
	ELEMENTAL_BLUE = 1000304,
	ELEMENTAL_GREEN = 1000305,
	ELEMENTAL_BLACK = 1000306,

	CONTACTUS_TITLE = 1000307,
	PRELIMINARY_BATTLE_DATES = 1000308,
	FINAL_BATTLE_DATES = 1000309,

	BUY_FINAL_TICKET = 1000310,
	BUY_FINAL_TICKET_COMPLETE = 1000311,
	FINAL_BATTLE_ENTER_TICKET = 1000312,
	FINAL_BATTLE_ENTER_CONFIRM = 1000313,

	TIME_ATTACK_CHALLENGE = 1000314,
	STAMINA_IS_FULL = 1000315,
	RANK_FORMAT = 1000316,
	MB_PRE_POINT_FORMAT = 1000317,
	MB_FINAL_POINT_FORMAT = 1000318,

	SAVE_DECK_QUESTION = 1000319,
	SAVE_DECK_ERROR_LRIG = 1000320,
	SAVE_DECK_ERROR_ARTS_0 = 1000321,
	SAVE_DECK_ERROR_ARTS_1 = 1000322,
	SAVE_DECK_ERROR_CARD_0 = 1000323,
	SAVE_DECK_ERROR_CARD_1 = 1000324,

	EPISODE_FMT = 1000325,
	MISSION_CLEAR = 1000326,
	STORY_CLEAR = 1000327,
	DOWNLOAD_COMPLETE = 1000328,

	RANK_FORMAT2 = 1000329,

	LEVEL_UP_STAMINA = 1000330,
	LEVEL_UP_STAMINA_MAX = 1000331,
	LEVEL_UP_CARDSLOT = 1000332,
	LEVEL_UP	= 1000333,
	TAC_SET_REWARD = 1000334,
	EVENT = 1000335,
	SERIAL_INVALID_CODE = 1000336,
	CONTACT_US_MAIL_FORMAT = 1000337,
	MESSAGE_TAKE = 1000338,
	GACHA_START_NORMAL = 1000339,
	GACHA_START_MAGIC = 1000340,
	GACHA_START_RARE = 1000341,
	GACHA_START_UNIQUE = 1000342,
	GACHA_START_LEGEND = 1000343,
	MUGEN_BATTLE = 1000344,
	BOOSTER_PACK_SHOP = 1000345,
	STARTER_PACK_SHOP = 1000346,
	ERROR = 1000347,
	CONFIRM = 1000348,
	NETWORK_ERROR = 1000349,
	SET_NICKNAME_DESC_1 = 1000350,
	SET_NICKNAME_DESC_2 = 1000351,
	SET_NICKNAME_CONFIRM = 1000352,
	ID_LENGTH_ERROR = 1000353,
	PASS_LENGTH_ERROR = 1000354,
	RARITY_RARE_CONFIRM = 1000355,
	INCREASE_SP = 1000356,
	AGE_SELECT_TITLE = 1000357,
	AGE_SELECT_DESC = 1000358,
	UNDERAGE_CONFIRM_TITLE = 1000359,
	UNDERAGE_CONFIRM_DESC = 1000360,
	LIMIT_PURCHASE = 1000361,
	STARTER_PACK_CONFIRM = 1000362,
	DUP_LRIG_CHANGE_ENA = 1000363,
	TAC_STEP_FAIL = 1000364,
	TAC_DESC = 1000365,
	AREADY_WAKEUPED = 1000366,
	EVOLUTION_MAX = 1000367,
	NICKNAME_ERR_SAME = 1000368,
	STAMINA_INSUFFICIENT = 1000369,
	LOGIN_INPUT_ERROR = 1000370,
	PW_CHANGE_SUCCESS = 1000371,
	PW_NOT_MATCH = 1000372,
	INVALID_SERIAL = 1000373,
	NOT_ENOUGH_ITEM = 1000374,
	ID_PASS_SUCCESS = 1000375,
	LRIG_CHANGE_CONFIRM = 1000376,
	PURCHASED = 1000377,

	STARTERPACK_LINEUP = 1000378,
	WM_RECHARGE = 1000379,
	MAX_EXTENDED = 1000380,
	NOTIFICATIONS = 1000381,
	DELETE = 1000382,

	TAKE_MAIL_CARD = 1000383,
	MUGEN_BATTLE_PRE_DESC = 1000384,
	MUGEN_BATTLE_FINAL_DESC = 1000385,
	PRELIMINARY_END = 1000386,
    FINAL_END = 1000387,
    TAC_END = 1000388,
	BUY_SLOT_ITEM_CONFIRM = 1000389,
	LRIG_SELECT_CONFIRM = 1000390,
	RANK_REWARD2 = 1000391,
	TAKE_POINT = 1000392,
	NEXT_REWARD_POINT = 1000393,
	TAKE_FINAL_TICKET = 1000394,
	POINT = 1000395,
	COLOR_WHITE		= 1000396,
	COLOR_RED		= 1000397,
	COLOR_BLUE		= 1000398,
	COLOR_GREEN		= 1000399,
	COLOR_BLACK		= 1000400,
	MELEE			= 1000401,
	RANGE			= 1000402,
	TANK			= 1000403,
	MAGIC			= 1000404,
	HEAL			= 1000405,
	CLEAR_REWARD_DESC = 1000406,
	SERIAL_REWARD_DESC = 1000407,
	SNS_REWARD_DESC = 1000408,
	BANNER_PRE_DATE_1 = 1000409,
	BANNER_PRE_DATE_2 = 1000410,
	BANNER_FINAL_DATE_1 = 1000411,
	BANNER_FINAL_DATE_2 = 1000412,
	BANNER_TAC_DATE_1 = 1000413,
	BANNER_TAC_DATE_2 = 1000414,
	WM_BONUS_FMT = 1000415,

	MS_BATTLE_WIN			= 4000001,
	MS_CLEAR_STORY1			= 4000002,
	MS_CLEAR_STORY2			= 4000003,
	MS_CLEAR_STORY_CLEARED	= 4000004,
	MS_CLEAR_DAILY_DUNGEON	= 4000005,
	MS_MUGEN_BATTLE_WIN1	= 4000006,
	MS_MUGEN_BATTLE_WIN2	= 4000007,
	MS_MUGEN_BATTLE_WIN3	= 4000008,
	MS_MUGEN_BATTLE_WIN4	= 4000009,
	MS_MUGEN_BATTLE_WIN5	= 4000010,
	MS_GET_CARD				= 4000011,
	MS_BUY_CARD_1			= 4000012,
	MS_BUY_CARD_2			= 4000013,
	MS_LEVEL_UP_1			= 4000014,
	MS_LEVEL_UP_2			= 4000015,
	MS_COLLECT_CURRENCY		= 4000016,
	MS_COLLECT_SELECTOR_POINT_1 = 4000017,
	MS_COLLECT_SELECTOR_POINT_2 = 4000018,
	MS_COLLECT_WIXOS_MEDAL_1 = 4000019,
	MS_COLLECT_WIXOS_MEDAL_2 = 4000020,
	MS_CARD_ENCHANT			= 4000021,
	MS_LRIG_UPGRADE			= 4000022,
	MS_LRIG_EVOLUTION		= 4000023,
	MS_SIGN_UPGRADE			= 4000024,
	MS_SIGN_UPGRADE_SP		= 4000025,
	MS_SIGN_REBIRTH			= 4000026,
	MS_ARTS_UPGRADE			= 4000027,
	MS_SPELL_UPGRADE		= 4000028,
	MS_EXTEND_SLOT			= 4000029,
	MS_EXTEND_DECK_SLOT		= 4000030,
	MS_EXTEND_CARD_SLOT		= 4000031,
	MS_NEW_DECK				= 4000032,
	MS_GET_LOGIN_BONUS		= 4000033,
	MS_PROGRESS				= 4000034,
}
