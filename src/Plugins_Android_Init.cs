using UnityEngine;

public class Plugins_Android_Init : MonoBehaviour {

	private static Plugins_Android_Init mInstance = null;
	
	public static Plugins_Android_Init instance {
		get {
			return LiveInstance();
		}
	}
	
	public static Plugins_Android_Init LiveInstance () {
		if (mInstance == null) {
			mInstance = FindObjectOfType(typeof(Plugins_Android_Init)) as Plugins_Android_Init;
			
			if(mInstance == null)
			{
				GameObject InstObj = new GameObject("[Plugins_Android_Init]");
				
	            DontDestroyOnLoad(InstObj);
				
				mInstance = InstObj.AddComponent<Plugins_Android_Init>();
			}
		
		}
		
		return mInstance;
	}

	void Start () {
		#if UNITY_ANDROID
			AndroidJNI.AttachCurrentThread();
		#endif
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
