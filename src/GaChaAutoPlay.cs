using UnityEngine;

/// <summary>
/// Counts up to waitTime and then flips its card once on its own; it only counts while the screen
/// is not paused and its card has not been flipped by hand.
/// </summary>
public class GaChaAutoPlay : MonoBehaviour {
	public UIGatCha uiGetCha;
	public UIButtonClick uiBtnClick;
	public NOTIFICATION m_EventName;
	public string m_EventParam;
	public int m_firstInID = -1;
	
	public float countTime;
	public float waitTime;
	public bool m_hasFirstIn = false;
	public bool m_sendPressEvent = false;	// 즉시 이벤트를 보낸다
	
	bool isPlay = false;
	GatChaCard m_card;
	
	void Start() {
		m_EventName = NOTIFICATION.SELECT_CARD;
		m_card = GetComponent<GatChaCard>();
	}
	
	void Update() {
		// 카드팩을 사용할 수 없는 상황이 아닐 경우
		if (uiGetCha.isPause == false && isPlay == false && !m_card.isDraw) {
			// 카드 클릭 이벤트를 가져옴.
			GetEventParam();
			// 자동으로 카드를 뒤집는 시간 체크
			if(countTime < waitTime) {
				countTime += Time.deltaTime;
			}
			else if (UIButtonClick.s_locked == false) {
				OpenCard();
				isPlay = true;
			}
		}
	}
	
	/// <summary>
	/// 카드 클릭 이벤트 파라미터 가져오기
	/// </summary>
	private void GetEventParam() {
		// 뽑기 상황에서 클릭할 경우 event parameter는 string.Empty
		// 자동 오픈을 위해서 GatChaCard.cs에서 넣어진 값을 받아와야 함.
		if(m_EventParam == string.Empty)
			m_EventParam = uiBtnClick.m_EventParam;
	}

	/// <summary>
	/// 카드 오픈하기
	/// </summary>
	private void OpenCard() {
		if (UIButtonClick.s_locked)
			return;

		if (m_sendPressEvent)			// 즉시 이벤트를 보낸다
		{
			return;
		}

		// 첫뽑기 튜토리얼
		if (m_hasFirstIn && !SelectorData.MyData.IsClearFirstIn(m_firstInID)) {
			TutorialFirstIn_Data_Param param = SelectorDB.Instance.GetParam<TutorialFirstIn_Data_Param>(m_firstInID, 0);
			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.TUTORIAL), param.startquestion, MSG_BOX_TYPE.OKCANCEL, FnFirstIn);
		} 
		// 일반 뽑기일 경우...
		else {
			SendNotice();
		}
	}
	
	/// <summary>
	/// 첫 뽑기 관련 처리.
	/// </summary>
	private void FnFirstIn(MSG_BOX_RETURN ret) {
		if (ret == MSG_BOX_RETURN.OK) {
			TutorialFirstIn_Data_Param param = SelectorDB.Instance.GetParam<TutorialFirstIn_Data_Param>(m_firstInID, 0);
			TutorialMng.StartTutorial(TUTORIAL_TYPE.FIRST_IN, param.dialog_sheet);
		}

		// Cleared on both OK and cancel, so the prompt never comes back, and the card still flips
		// afterwards.
		SelectorData.MyData.ClearFirstIn(m_firstInID);
		
		SendNotice();
	}

	private void SendNotice()
	{
		// UNKNOWN posts nothing; an empty parameter posts the event without a payload.
		if (NOTIFICATION.UNKNOWN != m_EventName) {
			if (string.IsNullOrEmpty(m_EventParam)) {
				UINotificationCenter.Instance.PostNotification(m_EventName);
			} 
			else {
				UINotificationCenter.Instance.PostNotification(m_EventName, m_EventParam);
			}
		}
	}
}
