/*
 * Shows the items of the normal result as a row of icons under this object, adding one every 0.1
 * s. Update starts the DropItem coroutine once, on the frame after Init. The coroutine loads the
 * icon prefab for each entry and stops when the list runs out or when setEndItem sets _END.
 * setEndItem then creates the icons from nItemCnt onward in one go.
 */
using UnityEngine;
using System.Collections;

public class ResultItem : Master {

	enum eState
	{
		_INIT			=	0,
		_ITEM			=	1,
		_END			=	2,
	}

	public UILabel _Text;

	private int _nState						= 0;
	/// <summary>
	/// _bIsItem keeps Update from starting a second coroutine while one is running.
	/// </summary>
	private bool _bIsItem					= false;
	private int nItemCnt					= 0;

	/// <summary>
	/// Icon x = index * _fItemDis + _fItemPosX, so with these defaults index 2 sits at x = 160, y =
	/// 10.
	/// </summary>
	private float _fItemPosX					= 20f;
	private float _fItemPosY					= 10f;
	private float _fItemDis					= 70f;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{

	    switch( _nState )
		{
		case (int)eState._INIT:
			Init();
			_nState = (int)eState._ITEM;
			break;
		case (int)eState._ITEM:

			if( false == _bIsItem )
			{
				Item();
			}
			break;
		}


	}


	private void Init()
	{
		_Text.text = "獲得アイテム";
	}

	private void Item()
	{
		_bIsItem = true;
		StartCoroutine(DropItem());
	}

	private IEnumerator DropItem()
	{
		nItemCnt = 0;

		while( _nState != (int)eState._END )
		{
			if( nItemCnt < SelectorData.InGameData._NormalResultData._Item.Count )
			{
				ResultItemIcon pCardObj = Instantiate(	Resources.Load(	"Prefabs/Result/ResultItemIcon",
						typeof(ResultItemIcon))) as ResultItemIcon;

				pCardObj.transform.parent = transform;
				pCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				pCardObj.transform.localPosition = new Vector3(nItemCnt * _fItemDis + _fItemPosX, _fItemPosY, 0.0f);

				pCardObj.setItem(SelectorData.InGameData._NormalResultData._Item[nItemCnt].item_idx.ToString(),SelectorData.InGameData._NormalResultData._Item[nItemCnt].item_cnt);
			}
			else
			{
				// An empty item list lands here on the first pass, so the state goes to _END with
				// no icons.
				_nState = (int)eState._END;
				_bIsItem = false;
				break;
			}
			// The counter moves on only after the wait, and the while check then sees any _END
			// that was set in the meantime.
			yield return new WaitForSeconds(0.1F);

			nItemCnt++;
		}

		yield return null;
	}

	// 見せている間のタップ処理です
	public bool getEndItem()
	{
		if( _nState == (int)eState._END )
		{
			return true;
		}
		return false;
	}

	public void setEndItem()
	{
		_nState = (int)eState._END;

		_Text.text = "獲得アイテム";

		TypewriterEffect TW = _Text.gameObject.GetComponent<TypewriterEffect>();
		TW.Finish();
		
		for(int cnt = nItemCnt ; cnt < SelectorData.InGameData._NormalResultData._Item.Count ; cnt++ )
		{
			ResultItemIcon pCardObj = Instantiate(	Resources.Load(	"Prefabs/Result/ResultItemIcon",
					typeof(ResultItemIcon))) as ResultItemIcon;
			
			pCardObj.transform.parent = transform;
			pCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			pCardObj.transform.localPosition = new Vector3(cnt * _fItemDis + _fItemPosX, _fItemPosY, 0.0f);
			
			pCardObj.setItem(SelectorData.InGameData._NormalResultData._Item[cnt].item_idx.ToString(),SelectorData.InGameData._NormalResultData._Item[cnt].item_cnt);
		}
	}
}
