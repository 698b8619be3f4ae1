/*
 * Sets up a single web view reached from script. SPluginMng lazily clones a prefab loaded from
 * Resources, and that clone's MGR_Webview picks a platform back end in Awake, initializes it and
 * creates one view. Later calls go through MGR_Webview, which forwards each one to the back end
 * under a fixed handle and returns -1 when no back end is attached. Plugin_Webview is the fallback
 * whose int methods all return -1. The Android subclass forwards each call by method name to a
 * Java object, and the iOS subclass inherits the fallback unchanged.
 */
using UnityEngine;

public class SPluginMng {
	
	public MGR_Webview WebView;
	
	// [ singleton ]
	static private SPluginMng s_instance;
	static public SPluginMng Instance{
		get{
			if( s_instance == null ) {
				s_instance = new SPluginMng();
				s_instance._Init();
			}
			return s_instance;
		}
	}
	
	void _Init(){
		GameObject tmpObject;
		// Instantiate runs MGR_Webview.Awake on the clone, so by the time GetComponent returns,
		// the back end has already been initialized and the view created.
		tmpObject = GameObject.Instantiate(Resources.Load ("[WebView]")) as GameObject;
		WebView = tmpObject.GetComponent<MGR_Webview> ();
	}
}
// 높은 레벨에서 보여주는 웹뷰 매니저. 
public class MGR_Webview : MonoBehaviour
{
	private Plugin_Webview _PluginWebView;
	
	/// <summary>
	/// Every forwarded call names this one handle, so the manager drives a single native view.
	/// </summary>
	private static readonly string handle = "SelectorWebview";
	
	void Awake() {
		if( Application.platform == RuntimePlatform.Android  ) {
			_PluginWebView = gameObject.AddComponent<Plugin_Webview_Android>();
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer  ) {
			_PluginWebView = gameObject.AddComponent<Plugin_Webview_iOS>();
		}else{
			_PluginWebView = gameObject.AddComponent<Plugin_Webview>();
		}
		
		
		// _Init must run before _CreateInstance; on Android the instance call returns -1 until
		// _Init has stored the Java object.
		_Init();
		_CreateInstance();
		
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy() {
		// Closes every native view, not only the one under this handle.
		_CloseAllHandle();
	}
	
	public int _Init(){
		if( _PluginWebView == null ) return -1;
		return _PluginWebView._Init();
	}
	public int _CreateInstance(){
		if( _PluginWebView == null ) return -1;
		return _PluginWebView._CreateInstance(handle);
	}
	
	public int _ChangeMarginAmounts( int nLeftMargin, int nTopMargin, int nRightMargin, int nBottomMargin ){
		if( _PluginWebView == null ) return -1;
		return _PluginWebView._ChangeMarginAmounts(handle, nLeftMargin, nTopMargin, nRightMargin, nBottomMargin);
	}
	
	public int _ChangeVisibility(bool bShow){
		if( _PluginWebView == null ) return -1;
		return _PluginWebView._ChangeVisibility(handle, bShow);
	}
	
	public int _RequestURL( string strURL ){
		if( _PluginWebView == null ) return -1;
		return _PluginWebView._RequestURL(handle, strURL);
	}
	
	public int _CloseAllHandle(){
		// Returns 0 whenever a back end exists, since the close call gives no result to pass on.
		if( _PluginWebView == null ) return -1;
		_PluginWebView._CloseAllHandle();
		return 0;
	}
	
}

/// <summary>
/// Fallback back end used when the platform is neither Android nor iPhone: each int method returns
/// -1 and both close methods do nothing.
/// </summary>
public class Plugin_Webview : MonoBehaviour
{
	public virtual int _Init() {
		return -1;
	}
	
    public virtual int _CreateInstance( string strHandleName ) {
		return -1;
	}
	
	public virtual int _ChangeVisibility( string strHandleName,  bool bView ) {
		return -1;
	}
	
	public virtual int _ChangeMarginAmounts( string strHandleName, int nLeftMargin, int nTopMargin, int nRightMargin, int nBottomMargin) {
		return -1;
	}
	
	public virtual int _RequestURL( string strHandleName, string strRequestURL ) {
		return -1;
	}
	
	public virtual void _CloseHandle( string strHandleName ) {
	}
	
	public virtual void _CloseAllHandle()
	{
	}
	
	public virtual int _makeTransparentWebViewBackground(string strHandleName) {
		return -1;
	}
	
}

public class Plugin_Webview_Android : Plugin_Webview
{
	private AndroidJavaObject _AndroidpluginObj;
	/// <summary>
	/// Holds the name of the last Java method invoked; each wrapper sets it just before making its
	/// call.
	/// </summary>
	string 						_lstrCallFunc;
	
    void Start() {
					
	}
	
	void Destroy() {
		if (_AndroidpluginObj != null) {
			_AndroidpluginObj.Dispose();
		}
	}
	
	public override int _Init() {
				
		// Finds or creates the helper object whose Start attaches the current thread through
		// AndroidJNI.
		Plugins_Android_Init.LiveInstance();
		AndroidJavaClass tmpClass  = new AndroidJavaClass( "com.BELMEVEX.customwebview.Plugin_Custom_WebView" );
			
		if( tmpClass != null )
		{
            _AndroidpluginObj = tmpClass.CallStatic<AndroidJavaObject>("_Create");
            // A null result from the static factory is reported as -19999.
            if (_AndroidpluginObj == null)
            {
				tmpClass.Dispose();	
				Debug.Log("Fail ! CreatePlugin ");
				return -19999;
			}
			
			int nResult = 0;
		
			_lstrCallFunc = "_Initialize"	;
            nResult = _AndroidpluginObj.Call<int>(_lstrCallFunc);

			tmpClass.Dispose();
			
			// Negative results from _Initialize are shifted down by 10000, so -3 becomes -10003;
			// any non-negative result is reported as 0.
			if ( 0 > nResult ){
				return nResult - 10000;
		    }else{
				return 0;
			}
		}else{
			Debug.Log("Fail ! new AndroidJavaClass(\"com.BELMEVEX.customwebview.Plugin_Custom_WebView\"); ");
		}

		return -1;
	}
	
	public override int _CreateInstance( string strHandleName ) {
		if( _AndroidpluginObj == null )
			return -1;
        
		_lstrCallFunc = "_CreateWebViewInstance";
        int nResult = _AndroidpluginObj.Call<int>(_lstrCallFunc, strHandleName );
		return nResult;
	}
	
	public override int _ChangeVisibility( string strHandleName, bool bView ) {
		if( _AndroidpluginObj == null )
			return -1;
        
		_lstrCallFunc = "_ChangeVisibility";
        int nResult = _AndroidpluginObj.Call<int>(_lstrCallFunc, strHandleName, bView );
		
		// Hiding also loads about:blank into the view; the returned code is still the visibility
		// call's result, not the load's.
		if( bView == false ) {
			_RequestURL(strHandleName, "about:blank");
		}
		
		return nResult;
	}
	
	public override int _ChangeMarginAmounts( string strHandleName, int nLeftMargin, int nTopMargin, int nRightMargin, int nBottomMargin ) {
		if( _AndroidpluginObj == null )
			return -1;
        
		_lstrCallFunc = "_ChangeMarginAmounts";
		int nResult = _AndroidpluginObj.Call<int>(_lstrCallFunc, strHandleName, nLeftMargin, nTopMargin, nRightMargin, nBottomMargin );
		return nResult;
	}
	
	public override int _RequestURL( string strHandleName, string strRequestURL ) {
		if( _AndroidpluginObj == null )
			return -1;
        
		_lstrCallFunc = "_RequestURL";
		int nResult = _AndroidpluginObj.Call<int>(_lstrCallFunc, strHandleName, strRequestURL );
		return nResult;
	}
	
	public override void _CloseHandle(string strHandleName) {
		if( _AndroidpluginObj == null )
			return;
        
		_lstrCallFunc = "_CloseHandle";
		_AndroidpluginObj.Call(_lstrCallFunc, strHandleName );
	}
	
	public override void _CloseAllHandle() {
		if( _AndroidpluginObj == null )
			return;
        
		_lstrCallFunc = "_CloseAllHandle";
		_AndroidpluginObj.Call(_lstrCallFunc);
	}
	
	public override int _makeTransparentWebViewBackground(string strHandleName) {
		if( _AndroidpluginObj == null )
			return -1;
        
		_lstrCallFunc = "_makeTransparentWebViewBackground";
		// Returns 0 whenever the Java object exists; the Java call's own result is not read.
		_AndroidpluginObj.Call(_lstrCallFunc, strHandleName );
		return 0;
	}
}

public class Plugin_Webview_iOS : Plugin_Webview {
	
}
