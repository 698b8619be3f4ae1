using System.Collections.Generic;
using UnityEngine;
using OnePF;

/// <summary>
/// Buys medal packs through OpenIAB. ReqStoreChk calls BuyItem with a Medal_Data id once the server
/// allows the purchase; a paid purchase is sent to the server with ReqStore, which reads _CurSKU and
/// _inventory, and is consumed once the server accepts it. An unpaid or cancelled purchase only
/// clears _CurSKU.
/// </summary>
public sealed class OpenIABBilling : MonoBehaviour
{
	static OpenIABBilling s_instance = null;

	/// <summary>
	/// Looks for an instance in the scene first and creates a persistent one only if none is found.
	/// The first creation starts the billing service.
	/// </summary>
	public static OpenIABBilling Instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = FindObjectOfType( typeof( OpenIABBilling ) ) as OpenIABBilling;
			}
			if( null == s_instance )
			{
				GameObject go = new GameObject( "[OpenIAB Billing]" );
				s_instance = go.AddComponent<OpenIABBilling>();
				DontDestroyOnLoad( go );
				s_instance._Init();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// SKU of the purchase in progress; it stays set until the server has answered ReqStore.
	/// </summary>
	public string _CurSKU = null;

	/// <summary>
	/// The store's products, refreshed when billing starts. Never null.
	/// </summary>
	public Inventory _inventory = new Inventory();

	Purchase m_purchase = null;

	void _Init()
	{
		OpenIABEventManager.billingSupportedEvent += _OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += _OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent += _OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent += _OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent += _OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += _OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent += _OnConsumeSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent += _OnConsumeFailed;

		OpenIAB.init( new Options() );
	}

	/// <summary>
	/// The SKU of a medal pack is its product_Id.
	/// </summary>
	static string _GetSKU( Medal_Data_Param param )
	{
		return param.product_Id.ToString();
	}

	/// <summary>
	/// storeId is the Medal_Data id. An unknown id or a purchase already in progress buys nothing.
	/// </summary>
	public void BuyItem( int storeId )
	{
		if( !string.IsNullOrEmpty( _CurSKU ) )
		{
			Debug.LogWarning( "OpenIABBilling: a purchase is already in progress (" + _CurSKU + ")" );
			return;
		}

		Medal_Data_Param param = SelectorDB.Instance.GetParam<Medal_Data_Param>( storeId );
		if( param == null )
		{
			Debug.LogError( string.Format( "OpenIABBilling: invalid medal id({0})", storeId ) );
			return;
		}

		_CurSKU = _GetSKU( param );
		OpenIAB.purchaseProduct( _CurSKU, SelectorData.MyData.UID.ToString() );
	}

	void _OnBillingSupported()
	{
		// Asks for every medal pack so that ReqStore finds the bought one's details.
		List<string> skus = new List<string>();
		Medal_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Medal_Data_Sheet>();
		if( sheet != null )
		{
			foreach( Medal_Data_Param param in sheet.list )
			{
				skus.Add( _GetSKU( param ) );
			}
		}
		OpenIAB.queryInventory( skus.ToArray() );
	}

	void _OnBillingNotSupported( string error )
	{
		Debug.LogWarning( "OpenIABBilling: billing not supported: " + error );
	}

	void _OnQueryInventorySucceeded( Inventory inventory )
	{
		if( inventory != null )
			_inventory = inventory;
	}

	void _OnQueryInventoryFailed( string error )
	{
		Debug.LogWarning( "OpenIABBilling: query inventory failed: " + error );
	}

	/// <summary>
	/// Sends the receipt (the store's signed JSON and its signature) to the server.
	/// </summary>
	void _OnPurchaseSucceeded( Purchase purchase )
	{
		m_purchase = purchase;
		_CurSKU = purchase.Sku;
		NetManager.Instance.Send( eReq.Store, _ResStore, purchase.OriginalJson ?? string.Empty, purchase.Signature ?? string.Empty );
	}

	void _OnPurchaseFailed( int errorCode, string error )
	{
		Debug.LogWarning( string.Format( "OpenIABBilling: purchase of {0} failed ({1}): {2}", _CurSKU, errorCode, error ) );
		_CurSKU = null;
		m_purchase = null;
	}

	/// <summary>
	/// Once the server has credited the medals, the purchase is consumed so the pack can be bought
	/// again. On an error reply it is kept unconsumed.
	/// </summary>
	void _ResStore( int result )
	{
		Purchase purchase = m_purchase;
		_CurSKU = null;
		m_purchase = null;

		if( result != 0 || purchase == null )
			return;

		OpenIAB.consumeProduct( purchase );
	}

	void _OnConsumeSucceeded( Purchase purchase )
	{
		if( _inventory != null && purchase != null )
			_inventory.ErasePurchase( purchase.Sku );
	}

	void _OnConsumeFailed( string error )
	{
		Debug.LogWarning( "OpenIABBilling: consume failed: " + error );
	}

	void OnDestroy()
	{
		OpenIABEventManager.billingSupportedEvent -= _OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent -= _OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent -= _OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent -= _OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent -= _OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= _OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent -= _OnConsumeSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent -= _OnConsumeFailed;

		if( s_instance == this )
			s_instance = null;
	}
}
