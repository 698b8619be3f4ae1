/*
 * Draws debug range boxes over units with immediate-mode GUI. Each allied summon is projected
 * through the UnitCamera and gets three translucent boxes, blue, green and red, widened by
 * getColRange, getAttRange and getRecRange. Each enemy gets one green box the width of its
 * collider.
 */
using UnityEngine;

public class DrawLine : Master 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		
	}
	
	private Texture2D quadTexture;
	
	void DrawQuad( Rect position, Color color )
	{ 
		// One texture is made once and reused, since each OnGUI call draws many boxes.
		if( quadTexture == null )
			quadTexture = new Texture2D(1, 1);
		Texture2D texture = quadTexture;
		texture.SetPixel( 0, 0, color );
		texture.Apply();
		// The shared box style's background is replaced on each call, so every GUI.Box drawn
		// afterwards uses the last color set.
		GUI.skin.box.normal.background = texture;
		GUI.Box( position, GUIContent.none );
	}
	
	void OnGUI()
	{
		GameObject pcameraObj = @var.FindMaster( "UnitCamera" ).gameObject;
			
		foreach( SummonObj unit in SelectorData.InGameData._Summon )
		{
			var obj = unit.getObj();
			var position = obj.transform.position;
			var pos = pcameraObj.camera.WorldToScreenPoint( new Vector3( position.x, -position.y, position.z ) );
			// fx and fy are half the collider center plus half its size, so center (10, 20) and
			// size (40, 60) give fx 25 and fy 40. Each box is 2*fx plus the range wide but only fy
			// tall.
			float fx = unit.getUnitCollider().center.x/2 + unit.getUnitCollider().size.x/2;
			float fy = unit.getUnitCollider().center.y/2 + unit.getUnitCollider().size.y/2;
			
			Color c1 = new Color();
			c1.r = 0.0f;
			c1.g = 0.0f;
			c1.b = 0.5f;
			c1.a = 0.6f;
			DrawQuad( new Rect( pos.x - fx, pos.y - fy, fx*2 + unit.getColRange(), fy ), c1 );
				
			Color c2 = new Color();
			c2.r = 0.0f;
			c2.g = 0.5f;
			c2.b = 0.0f;
			c2.a = 0.4f;
			DrawQuad( new Rect( pos.x - fx, pos.y - fy, fx*2 + unit.getAttRange(), fy ), c2 );
			
			Color c3 = new Color();
			c3.r = 0.5f;
			c3.g = 0.0f;
			c3.b = 0.0f;
			c3.a = 0.2f;
			DrawQuad( new Rect( pos.x - fx, pos.y - fy, fx*2 + unit.getRecRange(), fy ), c3 );			
		}
		
		foreach( SummonObj unit in SelectorData.InGameData._Enemy )
		{
			var obj = unit.getObj();
			var position = obj.transform.position;
			var pos = pcameraObj.camera.WorldToScreenPoint( new Vector3( position.x, -position.y, position.z ) );
			float fx = unit.getUnitCollider().center.x/2 + unit.getUnitCollider().size.x/2;
			float fy = unit.getUnitCollider().center.y/2 + unit.getUnitCollider().size.y/2;
			
			Color c1 = new Color();
			c1.r = 0.0f;
			c1.g = 0.3f;
			c1.b = 0.0f;
			c1.a = 0.3f;
			DrawQuad( new Rect( pos.x - fx, pos.y - fy, fx*2, fy ), c1 );
		}
	}
}
