/*
 * Forwards a click to UIGatCha._OnAllSkip, and turns off its own collider once every card has been
 * drawn so it stops taking clicks.
 */
using UnityEngine;

public class SkipAllGaCha : MonoBehaviour {
	public UIGatCha uiGC;
	public BoxCollider colliderSkip;
	
	private void Start() {
		colliderSkip = this.GetComponent<BoxCollider>();
	}
	
	private void Update() {
		if(uiGC.IsAllCardDrawed()) {
			colliderSkip.enabled = false;
		}
	}
	
	private void OnClick() {
		uiGC._OnAllSkip();
	}
}
