/*
 * Shows one story character image. SetTexture picks the character from the sprite name, loads its
 * prefab when the character changes and applies the face. SetObject attaches a given character
 * object and applies the stored face and tint. PlayEffect plays tween groups for slide, fade and
 * highlight and calls the given callback half a second later. m_spriteName and m_curColor hold the
 * wanted face and tint, so they can be applied whenever the character object arrives.
 */
using UnityEngine;

public class ChrImageCtrl : IAssetLoader {


	public UITweenPlayer tweenPlayer;


	protected const int HIGHLIGHT_DEPTH_IDX			= 4;

	protected const int FADEIN_ANI_GRP_IDX			= 20001;
	protected const int FADEOUT_ANI_GRP_IDX			= 20002;
	protected const int SLIDEIN_ANI_GRP_IDX			= 20011;
	protected const int SLIDEOUT_ANI_GRP_IDX		= 20012;
	protected const int HIGHLIGHTIN_ANI_GRP_IDX		= 20021;
	protected const int HIGHLIGHTOUT_ANI_GRP_IDX	= 20022;


	readonly Vector3 startScale = new Vector3( 0.95f, 0.95f, 1f );

	System.Action m_action;

	Color m_curColor = Color.gray;

	UIPanel m_panel;
	StoryCharacter m_character;


	int m_chrId = 0;
	string m_spriteName = string.Empty;


	public UIAtlas atlas
	{
		get
		{ 
			return m_character != null ? m_character.face.atlas : null; 
		}
	}

	public string faceName 
	{
		get
		{
			return m_spriteName;
		}
	}

	void Awake()
	{
		m_panel = gameObject.GetComponent<UIPanel>();
	}

	void _Clear()
	{
		m_chrId = 0;
		m_spriteName = string.Empty;

		ReleaseObject();

		m_character = null;

		// Scale goes back to the slightly shrunken start value, and the panel becomes fully
		// visible.
		transform.localScale = startScale;
		m_panel.alpha = 1f;
	}

	public override void SetObject( Component go )
	{
		go.transform.parent = gameObject.transform;

		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		NGUITools.SetActive( go.gameObject, true );

		m_character = go.GetComponent<StoryCharacter>();
		m_character.SetColor( m_curColor );
		m_character.SetFace( m_spriteName );

	}

	public void SetTexture( string	spriteName )
	{
		if( spriteName == null )
		{
			_Clear();
			return;
		}

		int chrId = UIUtil.GetChrIdx( spriteName );
		// A prefab is loaded only for a different character id or when no character is attached. A
		// face change on the same character reuses the object. E.g. id 12 loads chara_0012.
		if( m_character == null || m_chrId != chrId )
		{
			_Clear();

			m_chrId = chrId;
			m_spriteName = spriteName;

			Load<StoryCharacter>( "prefab_storychr", string.Format( "chara_{0:D4}",  chrId) );
		}
		m_spriteName = spriteName;

		if( m_character != null )
		{
			m_character.SetFace( spriteName );
		}
	}

	public void HighLight( bool foward, System.Action action = null )
	{
		m_action = action;
	}

	public void PlayEffect( CHAR_FX_TYPE fx, bool foward, System.Action action = null )
	{
		switch( fx )
		{
		case CHAR_FX_TYPE.SLIDE_IN:
			m_panel.alpha = 1f;
			tweenPlayer.Play( SLIDEIN_ANI_GRP_IDX );
			tweenPlayer.Play( HIGHLIGHTOUT_ANI_GRP_IDX );
			break;
		case CHAR_FX_TYPE.SLIDE_OUT:
			tweenPlayer.Play( SLIDEOUT_ANI_GRP_IDX );
			break;
		case CHAR_FX_TYPE.FADE_IN:
			tweenPlayer.Play( FADEIN_ANI_GRP_IDX );
			break;
		case CHAR_FX_TYPE.FADE_OUT:
			Debug.LogWarning( "out" );
			tweenPlayer.Play( FADEOUT_ANI_GRP_IDX );
			break;
		case CHAR_FX_TYPE.HIGHLIGHT:
			if( foward )
			{
				m_panel.depth = HIGHLIGHT_DEPTH_IDX;
				tweenPlayer.Play( HIGHLIGHTIN_ANI_GRP_IDX );
				// Without a character, the tint is kept for SetObject to apply.
				if( m_character != null )
				{
					m_character.SetColor( Color.white );
				}
				else
				{
					m_curColor = Color.white;
				}
			}
			else
			{
				m_panel.depth = 2;
				tweenPlayer.Play( HIGHLIGHTOUT_ANI_GRP_IDX );
				if( m_character != null )
				{
					m_character.SetColor( Color.gray );
				}
				else
				{
					m_curColor =Color.gray;
				}
			}
			break;
		}
		// Every effect, including types not in the switch, replaces the callback and schedules
		// _OnFinish after 0.5 s.
		m_action = action;
		Invoke( "_OnFinish", 0.5f );
	}

	void _OnFinish()
	{
		if( m_action != null )
			m_action();
	}

}
