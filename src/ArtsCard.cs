/*
 * Forwards this card's change request to the IngameManager object found in Start, sending
 * SwitchCardPanel with 2, and resets the Animator State to 0 when its front or back animation
 * ends; Start must run before ChangeCard.
 */
using UnityEngine;

public class ArtsCard : Master
{
	GameObject pObj;

    public ArtsCard()
    {
        
    }

	void Start () {
		pObj = @var.FindMaster("IngameManager").gameObject;
	}

	void Update () {
	
	}

	public void ChangeCard(){
        SelectorLog.Instance.DebugLog("ArtsCard Change");
		pObj.SendMessage("SwitchCardPanel",2, SendMessageOptions.DontRequireReceiver); 
	}

	public void AniFrontEnd()
	{
		Animator ani = GetComponent<Animator>();
		ani.SetInteger("State",0);

        SelectorLog.Instance.DebugLog("ArtsCard FrontEnd Animation");

	}

	public void AniBackEnd()
	{
		Animator ani = GetComponent<Animator>();
		ani.SetInteger("State",0);

        SelectorLog.Instance.DebugLog("ArtsCard BackEnd Animation");

	}
}
