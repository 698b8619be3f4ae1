/*
 * When the application resumes from pause (flag false), the UILabel on this object, if there is
 * one, has its NGUI text rebuilt.
 */
using UnityEngine;

public class AutoFocus : MonoBehaviour 
{
	void Start () 
    {
        
	}

    void Update()
    {

    }

    void OnApplicationPause( bool bFocus )
    {
        if( !bFocus )
        {
            UILabel temp = this.gameObject.GetComponent<UILabel>();

            if( temp != null )
            {
                temp.UpdateNGUIText();
            }
        }
    }

}
