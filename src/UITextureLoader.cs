using UnityEngine;

public class UITextureLoader : MonoBehaviour {
	private Texture2D _Card;
	private bool _IsLoaded;
	private static UITextureLoader mInstance;
	/// <summary>
	/// Lazily creates a host object on first access; it is not kept across scene loads.
	/// </summary>
	public static UITextureLoader Instance {
		get {
			if( mInstance == null ) {
				GameObject go = new GameObject();
				mInstance = go.AddComponent<UITextureLoader>();
			}
			return mInstance;
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
