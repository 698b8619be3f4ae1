/// <summary>
/// Enum with UNKNOWN at -1 and UIPopUpMenu at 0; every later member is one above the previous.
/// Inserting or reordering members shifts the numbers of all the members after that point.
/// </summary>
public enum UIPOUP_TYPE
{
	UNKNOWN = -1,
	UIPopUpMenu = 0,
	UIPopUpDeckSelect,
	UIPopUpNickChange,
	UIPopUpID,
	UIPopUpAlram,
	UIPopUpItemList,
	UIPopUpAccount,
	UIPopUpOption,
	UIPopUpQA,
	UIPopupCardDetail,
	UIPopupHelp,
	UIPopupAnnouncement,
	UIPopupMailBox,
	UICMPUpgradeResult,
	UIPopUpJoin,
	UIPopUpLogin,
	UIPopupTutorialSelect,
	UIPopUpMBReward,
	UIPopUpMBRank,
	UIPopupMission,
	UIPopupMSReward,
	UIPopUpNews,
	UIPopupLineUp,
	UIPopUpFirstInScript,
	UIPopUpSpc1,
	UIPopUpSpc2,
	UIPopUpSpc3,
	UIPopupLineUpStarter,
	UIPopupGetMailCard,
	UIPopUpMBPReward,
	UIPopUpMBFReward,
	UIPopUpGamePause,
	UIPopUpBattleResult
}
