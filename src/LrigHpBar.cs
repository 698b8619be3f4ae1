/*
 * Turns a 0 to 100 life value into a count of seven life units and animates units going out.
 * setLifeCross maps the value to a count from 0 to 7 and calls checkLife. If that count differs
 * from the count last shown, checkLife starts the updateLife coroutine. The coroutine walks the
 * units from the highest index down, hides each active unit at or above the new count with a
 * spawned effect, and then records the count as shown.
 */
using System.Collections;
using UnityEngine;

public class LrigHpBar : MonoBehaviour
{
	private int _LifeCross = 7;
	private int _CurLifeCross = 7;
	public GameObject[] _LifeUnit = new GameObject[7];

	public LrigHpBar()
	{
	}

	public int getLifeCross()
	{
		return _LifeCross;
	}

	/// <summary>
	/// Each bucket is 15 wide from the top: 60 falls in (55, 70] and gives 5. A value above 100
	/// matches no branch and leaves the count unchanged.
	/// </summary>
	public void setLifeCross(float fLife)
	{
		if (fLife <= 100f && fLife > 85f)
		{
			_LifeCross = 7;
		}
		else if (fLife <= 85f && fLife > 70f)
		{
			_LifeCross = 6;
		}
		else if (fLife <= 70f && fLife > 55f)
		{
			_LifeCross = 5;
		}
		else if (fLife <= 55f && fLife > 40f)
		{
			_LifeCross = 4;
		}
		else if (fLife <= 40f && fLife > 25f)
		{
			_LifeCross = 3;
		}
		else if (fLife <= 25f && fLife > 10f)
		{
			_LifeCross = 2;
		}
		else if (fLife <= 10f && fLife > 0f)
		{
			_LifeCross = 1;
		}
		else if (fLife <= 0f)
		{
			_LifeCross = 0;
		}
		checkLife();
	}

	private IEnumerator updateLife()
	{
		int nCnt = 6;
		bool bStartAni = false;
		while (true)
		{
			// With a count of 5, indices 6 and 5 are hidden; inactive units are skipped with no
			// wait.
			if (nCnt >= 0 && _LifeCross <= nCnt && _LifeUnit[nCnt].gameObject.activeSelf)
			{
				_LifeUnit[nCnt].gameObject.SetActive(false);
				// Only the first unit hidden in a run gets the start effect and the extra 0.1
				// second pause.
				if (!bStartAni)
				{
					GameObject pStartObj = Object.Instantiate(Resources.Load("Prefabs/Hp/LifeStartdown", typeof(GameObject))) as GameObject;
					pStartObj.transform.parent = base.transform;
					pStartObj.transform.localPosition = _LifeUnit[nCnt].transform.localPosition;
					pStartObj.transform.localScale = Vector3.one;
					Object.DestroyObject(pStartObj, 1.0f);
					yield return new WaitForSeconds(0.100000001f);
					bStartAni = true;
				}
				GameObject pEndObj = Object.Instantiate(Resources.Load("Prefabs/Hp/LifeEnddown", typeof(GameObject))) as GameObject;
				pEndObj.transform.parent = base.transform;
				pEndObj.transform.localPosition = _LifeUnit[nCnt].transform.localPosition;
				pEndObj.transform.localScale = Vector3.one;
				Object.DestroyObject(pEndObj, 1.0f);
				yield return new WaitForSeconds(0.5f);
			}
			nCnt--;
			// The pass at -1 does nothing because of the nCnt >= 0 guard. _CurLifeCross only
			// matches after that pass.
			if (nCnt + 1 < 0)
			{
				_CurLifeCross = _LifeCross;
				break;
			}
		}
	}

	private void checkLife()
	{
		if (_CurLifeCross != _LifeCross)
		{
			StartCoroutine(updateLife());
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
