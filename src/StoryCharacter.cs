/*
 * Controls one story character's sprites: Awake caches every UISprite beneath it, including
 * inactive ones, so later calls can tint or layer them together.
 */
using UnityEngine;

public class StoryCharacter : MonoBehaviour
{
    public int				charId;
    public UISprite			face;

    private UISprite[]		m_sprites;

    void Awake()
    {
        m_sprites = gameObject.GetComponentsInChildren<UISprite>( true );
    }

    public void SetFace( string imgId )
    {
        // The face is shown only when UIUtil.IsFace accepts the id, but the sprite name is still
        // assigned.
        NGUITools.SetActive( face.gameObject, UIUtil.IsFace( imgId ) );
        face.spriteName = imgId;
        face.MakePixelPerfect();
    }

    public void SetDepth( int depth )
    {
        foreach( UISprite spr in m_sprites )
            spr.depth = depth;
        // Sets the face one depth above the rest so it draws on top.
        face.depth = depth + 1;
    }

    public void SetColor( Color cr )
    {
        foreach( UISprite spr in m_sprites )
            spr.color = cr;
    }
}
