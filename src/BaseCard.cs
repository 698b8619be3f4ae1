/*
 * Forwards this card's change request to the IngameManager object found in Start, sending
 * SwitchCardPanel with 1, and resets the Animator State to 0 when its front or back animation
 * ends; Start must run before ChangeCard.
 */
using UnityEngine;

public class BaseCard : Master
{
	
	GameObject pObj;

    public BaseCard()
    {

    }

	void Start () {
		pObj = @var.FindMaster("IngameManager").gameObject;
	}

	void Update () {
	
	}

	public void ChangeCard(){
        SelectorLog.Instance.DebugLog("Change BaseCard");
		pObj.SendMessage("SwitchCardPanel",1, SendMessageOptions.DontRequireReceiver); 
	}


	public void AniFrontEnd()
	{
		Animator ani = GetComponent<Animator>();
		ani.SetInteger("State",0);

        SelectorLog.Instance.DebugLog("BaseCard FrontEnd Animation");

	}

	public void AniBackEnd()
	{
		Animator ani = GetComponent<Animator>();
		ani.SetInteger("State",0);

        SelectorLog.Instance.DebugLog("BaseCard FrontEnd Animation");

	}
}
