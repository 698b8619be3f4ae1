/*
 * Fills one entry of the story history list with a speaker icon, name and line. The icon is either
 * an atlas sprite or a card thumbnail texture. SetScript places the icon and name and orients the
 * speech bubble for the chosen side.
 */
using UnityEngine;

public class UIItemStoryHistory : MonoBehaviour
{
	public enum DIRECTION
	{
		LEFT	= 0,
		RIGHT	= 1,
	}
	
	/// <summary>
	/// Indexed by DIRECTION, so each array needs at least two entries: LEFT at 0 and RIGHT at 1.
	/// </summary>
	public Vector3[]	thumnailPivots;
	public Vector3[]	namePivots;
	
	public UISprite		sprChrIcon;
	public UISprite		sprSpeechBubble;
	public UILabel		labelName;
	public UILabel		labelScript;
	public ImageLoader	ilTexIcon;

	public void Set( UIAtlas atlas, string spriteName, string charName, string script, DIRECTION direction )
	{
		sprChrIcon.atlas			= atlas;
		sprChrIcon.spriteName		= spriteName;
		SetScript( charName, script, direction );
	}
	
	public void Set( int cardIdx, string charName, string script, DIRECTION direction )
	{
		// Clears the atlas sprite so that only the loaded card thumbnail shows.
		sprChrIcon.atlas			= null;
		sprChrIcon.spriteName		= string.Empty;
		// Resets the loader before requesting the new thumbnail texture.
		ilTexIcon.CheckAndResetImage();
		ilTexIcon.LoadTexture( "texture_cardthumnail", ResPath.GenCardName( cardIdx, CARD_IMAGE_TYPE.THUMNAIL ) );
		SetScript( charName, script, direction );
	}
	
	public void SetScript( string charName, string script, DIRECTION direction )
	{
		labelName.text		= charName;
		labelScript.text	= script;
	
		// LEFT leaves the bubble unflipped and left-aligns the name. RIGHT mirrors the bubble and
		// right-aligns the name.
		if( direction == DIRECTION.LEFT )
		{
			sprSpeechBubble.flip	= UIBasicSprite.Flip.Nothing;
			labelName.pivot			= UIWidget.Pivot.Left;
		}
		else
		{
			sprSpeechBubble.flip	= UIBasicSprite.Flip.Horizontally;
			labelName.pivot			= UIWidget.Pivot.Right;
		}
		
		sprChrIcon.transform.localPosition		= thumnailPivots[(int)direction];
		labelName.transform.localPosition		= namePivots[(int)direction];
	}
}
