/// <summary>
/// Identifies UI scenes; UNKNOWN is explicitly -1, so UILobby takes 0 and each later entry counts
/// upward by one.
/// </summary>
public enum SCENE_TYPE
{
	UNKNOWN = -1,
	UILobby,
	UIQuest,
	UIBattle,
	UIDeck,
	UIShop,
	UIFriend,
	UILoginBonus,
	UIStoryMenu,
	UIStory,
	UIMyInfo,
	UIContactUs,
	UISNS,
	UITerms,
	UICardAlbum,
	UICardManage,
	UISerial,
	UITitle,
	UIBattleStart,
	UILrigSelect,
	UITutorialEnd,
	UILoading,
	UIBannerScene,
	UIGatCha,
	UIEFEvolution,
	UIEFSigniUpgrade,
	UIEFSpellArts
}
