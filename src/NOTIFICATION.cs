/// <summary>
/// Every event the code posts or observes. Views and the TutorialFirstIn eventType column name
/// members by spelling, so names are kept exactly as the code writes them (MISSON_CHECK, ALAM_...).
/// </summary>
public enum NOTIFICATION
{
	/// <summary>
	/// 0, so a UIButtonClick whose m_EventName is never set posts nothing.
	/// </summary>
	UNKNOWN = 0,
	ADD_MATERIAL,
	ALAM_PREPARATION,
	BACK,
	CARD_LOCK_UNLOCK,
	CHANGE_BACKGROUND,
	CHANGE_SORT,
	CHANGE_SUBSCENE,
	END_PATCH,
	FIRSTIN_EVENT,
	GAME_START,
	GATCHA_OPEN,
	GO_BATTLE_SCENE,
	GO_MEDAL_SHOP,
	GO_SCENE,
	HELP_SELECT_MAIN,
	HELP_SELECT_SUB,
	LEVEL_UP,
	LEVEL_UP_EFFECT,
	LOAD_UNITY_SCENE,
	LOCK_ESCAPE,
	LOGIN,
	MISSION_BTN_SHOW,
	MISSON_CHECK,
	ON_TOGGLE,
	OPEN_CARD_MANAGE,
	OPEN_DETAIL_POPUP,
	OPEN_POPUP,
	OPEN_URL,
	SCENE_CHANGE,
	SELECT_CARD,
	SERIAL_CODE_AUTH,
	SET_LOGIN_MESSAGE,
	SET_SELECTED_LRIG,
	SHOW_FULL_BANNER,
	SHOW_LOADING,
	SHOW_MAILBOX_INFO,
	SHOW_MAINMENU,
	SHOW_PROPERTY,
	SHOW_START_BTN,
	SHOW_TITLE,
	STORY_SELECT_CHAPTER,
	STORY_SELECT_PARTS,
	TAKE_MAILBOX,
	TAKE_REWARD,
	TUTORIAL_SELECT,
	UPDATE_CARD_LIST,
	UPDATE_MAIL_COUNT,
	UPDATE_MISSION_UI,
	UPDATE_PROPERTY,
	UPDATE_RANK,
	UPDATE_SHOPINFO,
	UPDATE_UI,
	/// <summary>The sort button of a card list: UICommon opens the sort popup in the mode it carries.</summary>
	OPEN_SORT_POPUP,
	/// <summary>A deck of the deck select popup: the scene's _OnSelectDeck takes its index.</summary>
	SELECT_DECK,
	/// <summary>Battle menus: UIBattle's stage, difficulty, final entry, reward and rank buttons.</summary>
	SELECT_STAGE,
	SELECT_DIFFICULT,
	FINAL_BATTLE,
	OPEN_REWARD,
	SHOW_RANK,
	/// <summary>Rank popup page buttons (offset) and reward popup tabs (index).</summary>
	RANK_PAGE,
	SELECT_TAB,
	/// <summary>The lrig upgrade ENA button (press and release): UICMRuliguUpgrade._OnLrigUpgrade.</summary>
	LRIG_UPGRADE,
}
