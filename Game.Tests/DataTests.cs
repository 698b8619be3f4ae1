/*
 * Checks table lookups, currency holdings, the currency text-id order and unit status growth on
 * the data classes directly, without the Player.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void SelectorDbFindsRowsByIdAndSheetAndNullWhereAbsent()
	{
		EngineHost.Reset();
		bool loaded = false;
		SelectorDB.Instance.LoadTable(() => loaded = true);
		// The flag is read right after LoadTable returns, so its callback must already have run.
		Assert.True(loaded);
		Assert.Equal("lw_001", SelectorDB.Instance.GetParam<CardUnit_Data_Param>(1100001).cardimg_id);
		Assert.NotNull(SelectorDB.Instance.GetParam<Exp_Data_Param>(2, Exp_Data_Param.Categories.USER.ToString()));
		// An absent id or sheet gives null rather than throwing.
		Assert.Null(SelectorDB.Instance.GetParam<CardUnit_Data_Param>(42));
		Assert.Null(SelectorDB.Instance.GetParam<Exp_Data_Param>(2, "NoSuchSheet"));
		Assert.NotNull(SelectorDB.Instance.GetSheet<MaxLevel_Data_Sheet>("LrigMaxLv"));
	}

	[Fact]
	public void CurrencyChecksCompareWithWhatIsHeld()
	{
		MyInstanceData data = new MyInstanceData();
		data.SetCurrency(CURRENCY.SP, 100);
		data.IncreaseCurrency(CURRENCY.ENA, 30);
		Assert.True(data.IsEnoughCurrency(CURRENCY.SP, 100));
		Assert.False(data.IsEnoughCurrency(CURRENCY.SP, 101));
		Assert.True(data.IsEnoughCurrency(CURRENCY.ENA, 30));
		// Nothing was set for WM, so even 1 is not enough.
		Assert.False(data.IsEnoughCurrency(CURRENCY.WM, 1));
		// Tickets are mirrored into the item list under their item index.
		data.SetCurrency(CURRENCY.TICKET, 3);
		Assert.True(data.IsEnoughItem(1500019, 3));
	}

	[Fact]
	public void CurrencyTextIdsFollowTheCurrencyOrder()
	{
		// Currency text ids follow CURRENCY_SP in CURRENCY order, so adding a currency's value
		// gives its id; INVENTORY_CASH must give WM the same value.
		Assert.Equal(SYSTEM_STRING.CURRENCY_ENA, (SYSTEM_STRING)((int)SYSTEM_STRING.CURRENCY_SP + (int)CURRENCY.ENA));
		Assert.Equal(SYSTEM_STRING.CURRENCY_WIXOSS_MEDAL, (SYSTEM_STRING)((int)SYSTEM_STRING.CURRENCY_SP + (int)CURRENCY.WM));
		Assert.Equal((int)CURRENCY.WM, (int)INVENTORY_CASH.WIXOS_MEDAL);
	}

	[Fact]
	public void UnitStatusGoesOnFromEachBandItStartsAt()
	{
		// One stat at level 1 and one at each of five caps, on the linear curve.
		float[] values = { 0f, 10f, 20f, 30f, 40f, 50f };
		int[] caps = { 10, 20, 30, 40, 50 };
		// Each expected value equals the level: 31, for example, lies between cap 30 (value 30)
		// and cap 40 (value 40), giving 31. The last argument is the number of decimal places
		// compared.
		Assert.Equal(31f, UIUtil.CalUnitStatus(values, caps, (int)GROWTH_TYPE.NORMAL + (int)GROWTH_TYPE.SUB_5, 31), 3);
		Assert.Equal(41f, UIUtil.CalUnitStatus(values, caps, (int)GROWTH_TYPE.NORMAL + (int)GROWTH_TYPE.SUB_6, 41), 3);
		Assert.Equal(11f, UIUtil.CalUnitStatus(values, caps, (int)GROWTH_TYPE.NORMAL + (int)GROWTH_TYPE.SUB_7, 11), 3);
	}
}
