/*
 * Holds constant resource location strings and builds card image resource names by joining a
 * prefix chosen by CARD_IMAGE_TYPE with the card's image id. The three GenCardName overloads
 * differ in where that id comes from: a typed parameter object, a CardBase, or a database lookup
 * by index.
 */
using UnityEngine;

/// <summary>
/// 리소스 경로를 쉽게 참조하기 위한 static 변수.
/// </summary>
public static class ResPath
{
	public const string CARD_THUMNAIL_PATH = "texture_cardthumnail";
	public const string CARD_ORIGINAL_PATH = "texture_cardoriginal";
	public const string CARD_ILLUST_PATH = "texture_lrigillust";
	public const string STORY_BACKGROUND = "texture_storybg";
	public const string STORY_TITLE = "texture_storytitle";
	public const string STORY_CHARACTER = "prefab_storychr";
	public const string EFFECT_PREFAB = "prefab_effect";
	public const string STARTERPACK = "texture_starterpack";
	public const string ITEM = "texture_item";
	public const string BANNER = "texture_banner";
	public const string ENEMY_CHARACTER = "texture_enemychr";
	
	public const string UI_BACKGROUND = "texture_uibackground";
	public const string UI_ETC = "texture_etc";

	/// <summary>
	/// AudioControllerLoader uses this location when it loads the audio controller prefab.
	/// </summary>
	public const string ETC = "prefab_etc";

	public const string UNITS = "prefab_unit";

	public const string BGM = "bgm";

	public static string GenCardName(CARD_TYPE cardType, ParamBase param, CARD_IMAGE_TYPE imgType = CARD_IMAGE_TYPE.ILLUST, bool isWakeUp = false)
	{
		string resName = GetCardPreStr(imgType);
		switch (cardType)
		{
			// param must match the card type, otherwise the as cast gives null and reading
			// cardimg_id throws. For a unit card with isWakeUp set, an id of 101 with ILLUST gives
			// "illust_101_2". Other card types return only the prefix.
			case CARD_TYPE.RULIGU:
			case CARD_TYPE.SHIGUNI:
				resName += (param as CardUnit_Data_Param).cardimg_id +
					(isWakeUp ? "_2" : string.Empty);
				break;

			case CARD_TYPE.ARTS:
			case CARD_TYPE.SPELL:
				resName += (param as CardSpell_Data_Param).cardimg_id;
				break;
		}

		return resName;
	}

	public static string GenCardName(CardBase cardInfo, CARD_IMAGE_TYPE imgType)
	{
		return GetCardPreStr(imgType) + cardInfo.ResPath;
	}

	public static string GenCardName(int idx, CARD_IMAGE_TYPE imgType)
	{
		string resName = GetCardPreStr(imgType);
		switch (UIUtil.GetCardType(idx))
		{
			case CARD_TYPE.RULIGU:
			case CARD_TYPE.SHIGUNI:
				CardUnit_Data_Param unitData = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(idx,0 /* 카드 종류(0 or 3)과 상관없이 공통 이미지 사용*/);
				// A missing database row gives an empty string, unlike an unmatched card type,
				// which returns just the prefix.
				if (unitData == null)
					return string.Empty;	

				resName += unitData.cardimg_id;
				break;

			case CARD_TYPE.ARTS:
			case CARD_TYPE.SPELL:
				CardSpell_Data_Param spellData = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(idx,0); /* 카드 종류(0 or 3)과 상관없이 공통 이미지 사용*/
				if (spellData == null)
					return string.Empty;
				resName += spellData.cardimg_id;
				break;
		}

		return resName;
	}

	/// <summary>
	/// 각 카드 이미지 타입에 맞는 카드 이미지 문자 반환.
	/// </summary>
	/// <param name="imgType"></param>
	/// <returns></returns>
	static string GetCardPreStr(CARD_IMAGE_TYPE imgType)
	{
		switch (imgType)
		{
			case CARD_IMAGE_TYPE.FULL:			return "deck_";
			case CARD_IMAGE_TYPE.THUMNAIL:		return "thum_";
			case CARD_IMAGE_TYPE.ILLUST:		return "illust_";
		}
		// Any other image type gives no prefix, so the name is the bare id.
		return string.Empty;
	}
}
