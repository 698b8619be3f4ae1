/// <summary>
/// Enum with None at -1; Join is 0, and each later member, through GachaFreeInfo, is one above the
/// previous. Inserting or reordering members changes the numbers of every member after that point.
/// </summary>
public enum eReq
{

	None = -1,

	Join,
	Login,
	StartGacha,
	StartLogin,
	Attendance,
	Setnick,
	GetUserInfo,
	SetLrig,
	MessageBox,
	Stamina,
	ItemStore,
	CardStore,
	Friend,
	CardInven,
	SendFriendPoint,
	ItemInven,
	EditIntroduce,
	CashToRevival,
	StartDunjeon,
	Dunjeon,
	EndDunjeon,
	BuildUpLrig,
	FormDeck,
	DeckInfo,
	BuildUpArtsSpell,
	BuildUpSign,
	EvolveLrig,
	BreakLimitSign,
	WakeUpSign,
	SaleCard,
	PreliminaryEnter,
	PreliminaryDropOut,
	PreliminaryResult,
	FinalEnter,
	FinalDropOut,
	FinalResult,
	KeepTournament,
	StartInfiniteBattle,
	CardBook,
	Store,
	ChangePwd,
	CardLock,
	SnsFriend,
	SnsPromote,
	KeepDunjeon,
	BattleDrop,
	TacResult,
	Ranking,
	Mission,
	StoreChk,
	EventSerial,
	InfiniteBattleInfo,

	GachaFreeInfo,
}
