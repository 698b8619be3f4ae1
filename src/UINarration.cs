/*
 * Plays one narration at a time. The labels and typewriter arrays run in parallel and are indexed
 * by a NARRATION_TYPE value.
 */
using UnityEngine;

public class UINarration : MonoBehaviour
{
	public UILabel[]				labels;
	public TypewriterEffect[]		twNarrations;
	
	/// <summary>
	/// -1 means no narration is active.
	/// </summary>
	private int						m_curNarration = -1;
	
	public void Clear()
	{
		for( int i = 0; i < labels.Length; ++i )
		{
			labels[i].text = string.Empty;
			twNarrations[i].ResetToBeginning();
			twNarrations[i].onFinished.Clear();
		}
	}
	
	public void StartWriter( string type, string script, EventDelegate eventDelegate )
	{
		// A running narration is completed first so that its callbacks are cleared.
		if( m_curNarration != -1 )
			Finish();
			
		// The type string is upper-cased and parsed to a NARRATION_TYPE, and its integer value
		// indexes both arrays.
		m_curNarration										= (int)System.Enum.Parse( typeof(NARRATION_TYPE), type.ToUpper() ) ;
		twNarrations[m_curNarration].onFinished.Add( eventDelegate );
		labels[m_curNarration].text							= script;
		twNarrations[m_curNarration].ResetToBeginning();
		
		UITweenPlayer uiTweenPlayer							= twNarrations[m_curNarration].gameObject.GetComponent<UITweenPlayer>();
		if( uiTweenPlayer != null )
			uiTweenPlayer.Play( 0, true );
	}
	
	public void Finish()
	{
		// Requires an active narration, since the index must not be -1.
		twNarrations[m_curNarration].Finish();
		twNarrations[m_curNarration].onFinished.Clear();
		m_curNarration										= -1;
	}
}
