/*
 * Reads single-touch or left-mouse input each frame during battle and turns drags of hand cards
 * into game actions. A summon card can be placed on one of seven lanes or onto an existing ally's
 * icon. Spell and arts cards can be cast on a zone, on a single unit or on every unit of a side,
 * and a regular card can be dropped on the charge zone to gain mana. Update sends input to
 * onArtsCardTouch while the arts panel is open and to onCardTouch otherwise; both walk their card
 * list from the back and map the pointer through the MainUICamera. While a card is dragged, units
 * get setTargeted and setSpellOver highlights, and on release the targeted-spell branches read
 * those spell-over flags, so a target must be hovered before the button is let go. All state is
 * shared through SelectorData.InGameData, whose mana, arts gauge, lane flags and unit lists are
 * changed directly here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class InputManager : Master
{
	/// <summary>
	/// This flag is reset before each lane search and cleared after a successful summon.
	/// </summary>
	private bool _bSelectedLine = false;

	/// <summary>
	/// Hover and drop area for spells and arts that are not single-target; while a card is over it,
	/// the zone highlight follows the pointer, and a release inside it casts the card. Start
	/// repositions and resizes it outside the tutorial.
	/// </summary>
	public BoxCollider2D _SpellCardZone;
	/// <summary>
	/// Dropping a regular hand card here while _ChargeObj is not charging turns the card into mana
	/// instead of playing it; hovering sets the charge or WP overlay on _ChargeObj, keyed by the
	/// card's hand index.
	/// </summary>
	public BoxCollider2D _WpChargeZone;

	/// <summary>
	/// Lane colliders whose indices match the occupancy flags in _LineArray; every lane loop is
	/// hard-coded to 7, so the array must hold seven assigned colliders.
	/// </summary>
	public BoxCollider2D[] _LineZone = new BoxCollider2D[7];

	/// <summary>
	/// Shown while a sign card, or spell card 1400028, is dragged and hidden on every release and
	/// cancel; its fade is turned off only while the pointer is over a lane.
	/// </summary>
	public SummonZone _SummonZoneObj;

	/// <summary>
	/// IsCharging decides whether hover calls go to setChargeOvered or setWpOvered, and whether a
	/// drop on the charge zone consumes the card.
	/// </summary>
	public ChargeWP _ChargeObj;

	public CutScene _ArtsCutScene;

	/// <summary>
	/// Area highlight for aoe spells; after MoveTo, its local x is also the centre of the rectangle
	/// used to decide which units the spell covers.
	/// </summary>
	public ZoneEffect _ZoneEff;

	// Use this for initialization
	void Start ()
	{
		// In the tutorial the zone keeps the layout set in the scene; Update returns early there
		// anyway, so none of the handlers below run.
		if( SelectorData.InGameData._bGameTutorial == false )
		{
			// Values are in the collider's local units and match the coordinate space the drag
			// code tests with OverlapPoint.
			_SpellCardZone.transform.localPosition = new Vector3(60f, 495f, 0f);
            _SpellCardZone.size = new Vector2(1200f, 300f);			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Tutorial and pause both suppress all input handling, including the end-of-battle cleanup
		// below, until the flag is cleared.
		if( SelectorData.InGameData._bGameTutorial == true )
			return;

		if (SelectorData.InGameData._bGamePause == true)
			return;

		if(SelectorData.InGameData._GameState == eGameState._BATTLE )
		{
			// The arts panel switches which card list responds; the other list is not reset on the
			// switch.
			if( SelectorData.InGameData._bArtsPanel == true )
			{
				onArtsCardTouch();
			}
			else
			{
				onCardTouch();
			}
		}
		else if(SelectorData.InGameData._GameState == eGameState._ENDBATTLE )
		{
			// Runs every frame after battle so an aoe highlight left showing by an unfinished drag
			// is removed.
			_ZoneEff.HideGlobalZone();
		}
	}

	/// <summary>
	/// Summons the clicked card straight onto lane 2 on mouse press, without a drag. Unlike the
	/// drag path, it subtracts no mana and does not set the _LineArray flag; only the cap of five
	/// summons is checked.
	/// </summary>
	void onCardMouse()
	{
		if (Input.GetMouseButtonDown (0)) {
			GameObject GameCameraObj = var.FindMaster( "MainUICamera" ).gameObject;
			Vector3 vPos = GameCameraObj.camera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 vPosition = new Vector2 (vPos.x, vPos.y);

			// Walks backwards so the topmost matching card is handled first, and the break after
			// RemoveAt ends the loop before the shifted indices are used.
			for (int i = SelectorData.InGameData._Card.Count - 1; i >= 0; i--) {
				CardObj card = SelectorData.InGameData._Card [i];
				if (card.getCollider2D ().OverlapPoint (vPosition)) {
					if (SelectorData.InGameData._Summon.Count < 5) {
						SummonObj summonObj = new SummonObj ();
						summonObj.CreateUnit (card.getCardData (), eSummonType._SUMMON_L, SelectorData.InGameData._CardList.Count);
						summonObj.CreateCharIcon ();
						// The x position spreads units by the current summon count: with 2
						// summons, x = 2 * 0.5 - 1 = 0; the y position comes from lane 2.
						Vector3 v3 = new Vector3 (SelectorData.InGameData._Summon.Count * 0.5f - 1f, _LineZone [2].transform.position.y, 0f);
						SelectorLog.Instance.DebugLog ("Card Index: " + card.getIndex ());
						// The current battle distance is passed negated, as the drag summon path
						// also does.
						summonObj.setLine (eSummonType._SUMMON_L, 2, - SelectorData.InGameData._fCurrentDistance, v3);
						summonObj.CreateMapIcon ();
						summonObj.CreateHpIcon (eSummonType._SUMMON_L);
						SelectorData.InGameData._Summon.Add (summonObj);
						summonObj.CreateSubSkill (card.getSkillIdx (), card.getSkillLevel ());
                        
						card.Destroy ();
						SelectorData.InGameData._Card.RemoveAt (i);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns every arts card to its hand position with touch state 1, so no card stays grabbed.
	/// Arts-type cards are shown again because a drag over a zone or a target hides them. The
	/// summon zone is hidden inside the loop, so with an empty arts list it is left as it is.
	/// </summary>
	void ArtsCardCancel()
	{
		foreach (CardObj card in SelectorData.InGameData._ArtsCard)
		{
			card.setSpeed(1000f);
			card.Deselected();
			_SummonZoneObj.gameObject.SetActive(false);
			card.InitPositon();
			card.setTouchState(1);
			if( card.getCardType() == "arts" )
			{
				card.Show();
			}
		}
	}

	/// <summary>
	/// Handles the arts hand in three passes per card within the same frame: press selects a card
	/// under the pointer, move drags selected cards and updates unit highlights, and release casts
	/// or drops them. Touch state 2 marks a card grabbed during the current press; ArtsCardCancel
	/// sets it back to 1.
	/// </summary>
	void onArtsCardTouch()
	{
		bool iUpInput = Input.GetMouseButtonUp(0);
		bool iInputMouse = Input.GetMouseButton (0);
		// True only for exactly one finger; two or more fingers count as no touch, which leads to
		// cancel when no mouse button is active.
		bool iInput = Input.touchCount == 1;

		// With no press, hold or release this frame, any drag in progress is abandoned and every
		// arts card goes back to the hand.
		if (iInput == false && iInputMouse == false && iUpInput == false) {
			ArtsCardCancel();
			return;
		}

		Vector3 v3Pos = Vector3.zero;
		// A single touch takes priority over the mouse; on the release frame only GetMouseButtonUp
		// is true, so the last mouse position is used.
		if (iInput) {
			v3Pos = Input.GetTouch(0).position;
		}
		else if (iInputMouse || iUpInput) {
			v3Pos = Input.mousePosition;
		}

		GameObject GameCameraObj = var.FindMaster ("MainUICamera").gameObject;
		// The z coordinate is dropped, and all collider and rectangle tests below use this 2D
		// world point.
		Vector3 vPos = GameCameraObj.camera.ScreenToWorldPoint(v3Pos);
		Vector2 vPosition = new Vector2 (vPos.x, vPos.y);

		// Iterating backwards keeps indices 0..i-1 valid after RemoveAt(i), which matters because
		// this loop does not break after a cast.
		for (int i = SelectorData.InGameData._ArtsCard.Count - 1; i >= 0; i--)
		{
			CardObj card = SelectorData.InGameData._ArtsCard[i];
			if (card.getCollider2D().OverlapPoint(vPosition))
			{
				// && binds tighter than ||, so this reads as a touch that began this frame or a
				// mouse press this frame; holding the button over a card does not select it.
				if( iInput && Input.GetTouch(0).phase == TouchPhase.Began || iInputMouse && Input.GetMouseButtonDown(0))
				{
					SelectorLog.Instance.DebugLog("Card button Began!!");
					card.setTouchState(2);
					card.Selected();
				}
			}

			// Checked for every card, not just the one under the pointer, so a selected card keeps
			// following the pointer after it leaves the card's own collider.
			if( iInput && Input.GetTouch(0).phase == TouchPhase.Moved || iInputMouse )
			{
				// Only cards of type arts move; other selected cards in this list stay where they
				// are.
				if( card.getTouchState() == 2 && card.IsSelected() && card.getCardType() == "arts" )
				{
					Vector2 cardPosition = new Vector2(vPos.x, vPos.y);

					card.MoveTo(cardPosition);
					if( card.getTargetType() == "aoe" )
					{
						if( _SpellCardZone.collider2D.OverlapPoint(vPosition) )
						{
							card.Hide();

							// The highlight is pinned to y 0 and only follows the pointer
							// horizontally.
							Vector2 globalPos = new Vector2 (vPos.x, 0f);
							_ZoneEff.ShowGlobalZone( card.getCardElemental(), card.getCardRange());
							_ZoneEff.MoveTo(globalPos);

							if( card.getAllyType() == "enemy" )
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
								{
									// The rectangle spans from zone x minus range to zone x plus
									// range and starts at zone y plus range with a height of 1000.
									// Example: zone x 100 and range 50 give x from 50 to 150.
									// getRect must be in the same local space for Overlaps to
									// work.
									Rect rt1 = new Rect( _ZoneEff.transform.localPosition.x - card.getCardRange(), _ZoneEff.transform.localPosition.y + card.getCardRange(), card.getCardRange() * 2, 1000f );
									if( rt1.Overlaps( summonObj.getRect() ) )
									{
										summonObj.setTargeted(card.getCardElemental(), true);
										summonObj.setSpellOver(card.getCardElemental(), true);
									}
									else
									{
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
							}
							else
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									Rect rt1 = new Rect( _ZoneEff.transform.localPosition.x - card.getCardRange(), _ZoneEff.transform.localPosition.y + card.getCardRange(), card.getCardRange() * 2, 1000f );
									if( rt1.Overlaps( summonObj.getRect() ) )
									{	
										summonObj.setTargeted(card.getCardElemental(), true);
										summonObj.setSpellOver(card.getCardElemental(), true);
									}
									else
									{	
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
							}
						}
						else
						{
							// Outside the spell zone the card is shown again and the highlight
							// removed; only the enemy list is cleared on this branch.
							card.Show();
							_ZoneEff.HideGlobalZone();

							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
						}
					}
					else if( card.getTargetType() == "target" )
					{
						// Only the first unit in list order under the pointer is marked; any later
						// overlapping unit is explicitly cleared, so at most one unit per side
						// carries the flag.
						bool isSpellOver = false;
						if( card.getAllyType() == "enemy" )
						{
							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								if( summonObj.getUnitCollider().OverlapPoint(vPosition))
								{
									if( isSpellOver == false )
									{
										summonObj.setTargeted(card.getCardElemental(), true);
										isSpellOver = true;
										summonObj.setSpellOver(card.getCardElemental(), true);
									}
									else
									{
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
								else
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
							}
						}
						else
						{
							foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
							{
								if( summonObj.getUnitCollider().OverlapPoint(vPosition))
								{
									if( isSpellOver == false )
									{
										summonObj.setTargeted(card.getCardElemental(), true);
										isSpellOver = true;
										summonObj.setSpellOver(card.getCardElemental(), true);
									}
									else
									{
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
								else
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
							}
						}
						// The card hides while a valid target is hovered, leaving only the unit
						// highlight visible.
						if( isSpellOver == false )
						{
							card.Show();
						}
						else
						{
							card.Hide();
						}
					}
					else if( card.getTargetType() == "all" )
					{
						// An all-target card marks every unit on the chosen side regardless of
						// pointer position; nothing during the drag clears these flags.
						if( card.getAllyType() == "enemy" )
						{
							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								summonObj.setTargeted(card.getCardElemental(), true);
								summonObj.setSpellOver(card.getCardElemental(), true);
							}
						}
						else
						{
							foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
							{
								summonObj.setTargeted(card.getCardElemental(), true);
								summonObj.setSpellOver(card.getCardElemental(), true);
							}
						}
					}
				}
			}

			// Same precedence as the press test: a touch ending this frame or a mouse release this
			// frame.
			if( iInput && Input.GetTouch(0).phase == TouchPhase.Ended || iUpInput )
			{
				if( card.IsSelected() )
				{
					SelectorLog.Instance.DebugLog("Card button Ended!!");
					card.Deselected();
					_SummonZoneObj.gameObject.SetActive(false);

					// Only an active card can be cast; an inactive one is just deselected and
					// reset by the cancel after the loop.
					if( card.IsActive() )
					{
						// A target cast needs at least one unit on the chosen side whose
						// spell-over flag was set during the move pass; otherwise the card is not
						// spent.
						if( card.getTargetType() == "target" )
						{
							Vector3 v3Position = new Vector3 (vPos.x, vPos.y, 0f);
							bool isOver = false;
							if( card.getAllyType() == "ally" )
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									if( summonObj.getSpellOver() )
									{
										isOver = true;
									}
								}
								if( isOver )
								{
									_ArtsCutScene.ShowArtsCut(card.getIndex(), card, v3Position);

									// The arts gauge is charged at cost times 10000, so a card of
									// cost 3 removes 30000; this code does not clamp the result at
									// zero.
									float currentArts = SelectorData.InGameData._fCurrentArts - (card.getCardCost() * 10000);
									SelectorData.InGameData._fCurrentArts = currentArts;

									// Ally spells are cast with _SUMMON_L and enemy spells with
									// _SUMMON_R, matching the list their target came from.
									card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_L, v3Position);
									card.Destroy();
									// There is no break, and the card reference is still used
									// below to clear the highlights for its element.
									SelectorData.InGameData._ArtsCard.RemoveAt(i);
								}
							}
							else if( card.getAllyType() == "enemy" )	//적군
							{
								foreach( SummonObj enemyObj in SelectorData.InGameData._Enemy)
								{
									if( enemyObj.getSpellOver() )
									{
										isOver = true;
									}
								}
								if( isOver )
								{
									_ArtsCutScene.ShowArtsCut(card.getIndex(), card, v3Position);

									float currentArts = SelectorData.InGameData._fCurrentArts - (card.getCardCost() * 10000);
									SelectorData.InGameData._fCurrentArts = currentArts;

									card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_R, v3Position);
									card.Destroy();
									SelectorData.InGameData._ArtsCard.RemoveAt(i);
								}
							}
						}
						else if( _SpellCardZone.collider2D.OverlapPoint(vPosition) ) 
						{
							Vector3 v3Position = new Vector3 (vPos.x, vPos.y, 0f);

							_ArtsCutScene.ShowArtsCut(card.getIndex(), card, v3Position);

							float currentArts = SelectorData.InGameData._fCurrentArts - (card.getCardCost() * 10000);
							SelectorData.InGameData._fCurrentArts = currentArts;

							card.Destroy();
							SelectorData.InGameData._ArtsCard.RemoveAt(i);
						}

						// After any release of an active card, targeted flags are cleared on both
						// sides, but spell-over flags are cleared only for DoT cards, the same
						// rule DisableSpell applies.
						_ZoneEff.HideGlobalZone();

						foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
						{
							summonObj.setTargeted(card.getCardElemental(), false);
							if( card.getActionType() == "DoT" )	//지속
							{
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
						}
						foreach( SummonObj enemyObj in SelectorData.InGameData._Enemy)
						{
							enemyObj.setTargeted(card.getCardElemental(), false);
							if( card.getActionType() == "DoT" )
							{
								enemyObj.setSpellOver(card.getCardElemental(), false);
							}
						}
					}
				}
			}
		}

		// A mouse-up runs ArtsCardCancel once, after every arts card has handled the release.
		if( iInput && Input.GetTouch(0).phase == TouchPhase.Canceled || iUpInput )
		{
			ArtsCardCancel();
		}
	}

	/// <summary>
	/// Regular-hand counterpart of onArtsCardTouch, with the same press, move and release passes.
	/// It adds sign summoning, the charge zone and the special card 1400028. Each successful
	/// release ends with break, so at most one card resolves per frame.
	/// </summary>
	void onCardTouch()
	{
		bool iUpInput = Input.GetMouseButtonUp(0);
		bool iInputMouse = Input.GetMouseButton (0);
		bool iInput = Input.touchCount == 1;

		if (iInput == false && iInputMouse == false && iUpInput == false) {
			CardCancel();
			return;
		}

		Vector3 v3Pos = Vector3.zero;
		// Unlike the arts handler, the mouse position is used whenever there is no single touch.
		if (iInput) {
			v3Pos = Input.GetTouch(0).position;
		}
		else {
			v3Pos = Input.mousePosition;
		}

		GameObject GameCameraObj = var.FindMaster ("MainUICamera").gameObject;
		Vector3 vPos = GameCameraObj.camera.ScreenToWorldPoint(v3Pos);
		Vector2 vPosition = new Vector2 (vPos.x, vPos.y);

		for (int i = SelectorData.InGameData._Card.Count - 1; i >= 0; i--)
		{
			CardObj card = SelectorData.InGameData._Card[i];
			if (card.getCollider2D().OverlapPoint(vPosition))
			{
				if( iInput && Input.GetTouch(0).phase == TouchPhase.Began || iInputMouse && Input.GetMouseButtonDown(0) )
				{
					SelectorLog.Instance.DebugLog("Card button Began!!");
					card.setTouchState(2);
					// The charge overlay is seeded on press with the hand index i, so the charge
					// zone reacts before the first move.
					if( !_ChargeObj.IsCharging() )
					{
						if( _WpChargeZone.collider2D.OverlapPoint(vPosition) )
						{
							_ChargeObj.setChargeOvered(i, true);
						}
						else
						{
							_ChargeObj.setChargeOvered(i, false);
						}
					}
					card.Selected();
				}
			}

			if( iInput && Input.GetTouch(0).phase == TouchPhase.Moved || iInputMouse )
			{
				if( card.getTouchState() == 2 && card.IsSelected() )
				{
					// For a sign card, the summon zone is shown faded and lit only over a lane,
					// and the icon of any ally under the pointer is flagged as the one that would
					// be replaced.
					if( card.getCardType() == "sign" )
					{
						Vector2 cardPosition = new Vector2(vPos.x, vPos.y);
						_SummonZoneObj.gameObject.SetActive(true);
						_SummonZoneObj.SetFade(true);
						// This loop can only turn the fade off: with the pointer over lane 4,
						// SetFade(true) is followed by SetFade(false).
						for( int j = 0; j < 7; j++ )
						{
							if( _LineZone[j].OverlapPoint(vPosition) )
							{
								_SummonZoneObj.SetFade(false);
							}
						}
						foreach(SummonObj summonObj in SelectorData.InGameData._Summon)
						{
							// Units with no icon collider are skipped and keep whatever overlap
							// flag they had.
							Collider2D boxCol = summonObj.getIconCollider();
							if( boxCol != null )
							{
								if( boxCol.OverlapPoint(vPosition) )
								{
									summonObj.setIconOverlaped(true);
								}
								else
								{
									summonObj.setIconOverlaped(false);
								}
							}
						}
						card.MoveTo(cardPosition);
					}
					else if( card.getCardType() == "spell" )
					{
						Vector2 cardPosition = new Vector2(vPos.x, vPos.y);
						card.MoveTo(cardPosition);
						// Card index 1400028 also shows the summon zone, because its release
						// handler picks a lane the way a sign card does.
						if( card.getIndex() == 1400028 )
						{
							_SummonZoneObj.gameObject.SetActive(true);
						}
						if( card.getTargetType() == "aoe" )
						{
							if( _SpellCardZone.collider2D.OverlapPoint(vPosition) )
							{
								card.Hide();

								Vector2 globalPos = new Vector2 (vPos.x, 0f);
								_ZoneEff.ShowGlobalZone( card.getCardElemental(), card.getCardRange());
								_ZoneEff.MoveTo(globalPos);

								if( card.getAllyType() == "enemy" )
								{
									foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
									{
										Rect rt1 = new Rect( _ZoneEff.transform.localPosition.x - card.getCardRange(), _ZoneEff.transform.localPosition.y + card.getCardRange(), card.getCardRange() * 2, 1000f );
										if( rt1.Overlaps( summonObj.getRect() ) )
										{
											summonObj.setTargeted(card.getCardElemental(), true);
											summonObj.setSpellOver(card.getCardElemental(), true);
										}
										else
										{
											summonObj.setTargeted(card.getCardElemental(), false);
											summonObj.setSpellOver(card.getCardElemental(), false);
										}
									}
								}
								else
								{
									foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
									{
										Rect rt1 = new Rect( _ZoneEff.transform.localPosition.x - card.getCardRange(), _ZoneEff.transform.localPosition.y + card.getCardRange(), card.getCardRange() * 2, 1000f );
										if( rt1.Overlaps( summonObj.getRect() ) )
										{	
											summonObj.setTargeted(card.getCardElemental(), true);
											summonObj.setSpellOver(card.getCardElemental(), true);
										}
										else
										{	
											summonObj.setTargeted(card.getCardElemental(), false);
											summonObj.setSpellOver(card.getCardElemental(), false);
										}
									}
								}
							}
							else
							{
								// Leaving the zone here clears highlights on both sides, unlike
								// the arts handler, which clears only enemies.
								card.Show();
								_ZoneEff.HideGlobalZone();

								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
								foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
							}
						}
						else if( card.getTargetType() == "target" )
						{
							bool isSpellOver = false;
							if( card.getAllyType() == "enemy" )
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
								{
									if( summonObj.getUnitCollider().OverlapPoint(vPosition))
									{
										if( isSpellOver == false )
										{
											summonObj.setTargeted(card.getCardElemental(), true);
											isSpellOver = true;
											summonObj.setSpellOver(card.getCardElemental(), true);
										}
										else
										{
											summonObj.setTargeted(card.getCardElemental(), false);
											summonObj.setSpellOver(card.getCardElemental(), false);
										}
									}
									else
									{
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
							}
							else
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									if( summonObj.getUnitCollider().OverlapPoint(vPosition))
									{
										if( isSpellOver == false )
										{
											summonObj.setTargeted(card.getCardElemental(), true);
											isSpellOver = true;
											summonObj.setSpellOver(card.getCardElemental(), true);
										}
										else
										{
											summonObj.setTargeted(card.getCardElemental(), false);
											summonObj.setSpellOver(card.getCardElemental(), false);
										}
									}
									else
									{
										summonObj.setTargeted(card.getCardElemental(), false);
										summonObj.setSpellOver(card.getCardElemental(), false);
									}
								}
							}
							if( isSpellOver == false )
							{
								card.Show();
							}
							else
							{
								card.Hide();
							}
						}
						else if( card.getTargetType() == "all" )
						{
							if( card.getAllyType() == "enemy" )
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
								{
									summonObj.setTargeted(card.getCardElemental(), true);
									summonObj.setSpellOver(card.getCardElemental(), true);
								}
							}
							else
							{
								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									summonObj.setTargeted(card.getCardElemental(), true);
									summonObj.setSpellOver(card.getCardElemental(), true);
								}
							}
						}
					}
					// Runs for both sign and spell cards. Hovering the charge zone sets the
					// overlay for hand index i and clears every unit highlight, so a card over the
					// charge zone shows no spell targets.
					if( !_ChargeObj.IsCharging() )
					{
						if( _WpChargeZone.collider2D.OverlapPoint(vPosition) )
						{
							_ChargeObj.setChargeOvered(i, true);
							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
							foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
						}
						else
						{
							_ChargeObj.setChargeOvered(i, false);
						}
					}
					else
					{
						if( _WpChargeZone.collider2D.OverlapPoint(vPosition) )
						{
							_ChargeObj.setWpOvered(i, true);
							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
							foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
						}
						else
						{
							_ChargeObj.setWpOvered(i, false);
						}
					}
				}
			}

			// Release pass: the charge zone is checked first, then the handling for the card's
			// type.
			if( iInput && Input.GetTouch(0).phase == TouchPhase.Ended || iUpInput )
			{
				if( card.IsSelected() )
				{
					SelectorLog.Instance.DebugLog("Card button Ended!!");
					card.Deselected();
					_SummonZoneObj.gameObject.SetActive(false);
					// lineNum keeps 0 unless a lane search succeeds, and it is only used when
					// _bSelectedLine is true.
					int lineNum = 0;

					// Set when a sign card replaces an existing ally, which stops the same card
					// from also creating a new unit.
					bool isOverCost = false;
					// A drop on the charge zone is checked for any card, active or not; when not
					// charging, the card is consumed for mana and the loop ends.
					if( _WpChargeZone.collider2D.OverlapPoint(vPosition) )
					{
						if( !_ChargeObj.IsCharging() )
						{
							// Mana gained comes from getAuraWP applied to the card's charge value,
							// not its cost.
							float currentWp = SelectorData.InGameData._fCurrentMana + SelectorData.InGameData._MainSummon.getAuraWP( card.getCardCharge() );
							SelectorData.InGameData._fCurrentMana = currentWp;

							// Any total above _nMaxMana is set to 1000; for example, 950 + 80 =
							// 1030 becomes 1000.
							if( SelectorData.InGameData._fCurrentMana > SelectorData.InGameData._nMaxMana )
							{
								SelectorData.InGameData._fCurrentMana = 1000;
							}

							// Both Destroy and DestroyUnit are called before the card leaves the
							// hand list.
							card.Destroy();
							card.DestroyUnit();
							SelectorData.InGameData._Card.RemoveAt(i);

							// The gain is recomputed and truncated for display, so 80.7 is shown
							// as "80".
							int chargeMp = (int)SelectorData.InGameData._MainSummon.getAuraWP( card.getCardCharge() );
							_ChargeObj.WPCharge(chargeMp.ToString());
							break;
						}
						else
						{
							// While charging, a drop on the zone does not consume the card; the
							// overlay is cleared and the type handling below still runs.
							_ChargeObj.setChargeOvered(i, false);
						}
					}
					else
					{
						_ChargeObj.setChargeOvered(i, false);
					}

					// A sign card first tries to replace an existing ally whose icon is under the
					// pointer; only if none is hit does the lane search decide a new summon.
					if( card.getCardType() == "sign" )
					{
						foreach(SummonObj summonObj in SelectorData.InGameData._Summon)
						{
							Collider2D boxCol = summonObj.getIconCollider();
							if( boxCol != null )
							{
								if( boxCol.OverlapPoint(vPosition) )
								{
									if( card.IsActive() )
									{
										// Cost is reduced through getAuraCost; apart from
										// IsActive, this code does not check remaining mana before
										// subtracting.
										float currentCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._MainSummon.getAuraCost( card.getCardCost() );
										SelectorData.InGameData._fCurrentMana = currentCost;
										isOverCost = true;
										// ChangeUnit swaps the card's data and unit into the
										// existing ally, and its icons, HP bar and sub-skill are
										// rebuilt.
										summonObj.ChangeUnit(card.getCardData(), card.getUnitObj());
										summonObj.CreateCharIcon();
										summonObj.CreateHpIcon(eSummonType._SUMMON_L);
										summonObj.CreateSubSkill (card.getSkillIdx (), card.getSkillLevel ());
										
										card.Destroy();
										SelectorData.InGameData._Card.RemoveAt(i);
										summonObj.setIconOverlaped(false);
										// break leaves only the unit loop. The lane search below
										// still runs, but isOverCost blocks a second summon, and
										// the outer loop continues with the next lower index.
										break;
									}
								}
							}
							// Every ally passed over without a replacement has its hover flag
							// cleared.
							summonObj.setIconOverlaped(false);
						}

						_bSelectedLine = false;
						for( int j = 0; j < 7; j++ )
						{
							if( _LineZone[j].OverlapPoint(vPosition) )
							{
								if( !SelectorData.InGameData._LineArray[j] )
								{
									// The dropped line is free, so it is taken as it is;
									// _bSelectedLine stays set for the summon check below.
									_bSelectedLine = true;
									lineNum = j;
								}
								else
								{
									// An occupied lane is resolved by searching upward first, then
									// downward. Example: with lanes 3 to 6 taken and a drop on
									// lane 3, the upward search reaches 7 and stops, and the
									// downward search picks lane 2.
									int nCurrentLine = j;
									while(!_bSelectedLine)
									{
										if(nCurrentLine >= 0 && nCurrentLine < 7 )
										{
											if( !SelectorData.InGameData._LineArray[nCurrentLine] )
											{
												lineNum = nCurrentLine;
												_bSelectedLine = true;
												break;
											}
										}
										else if( nCurrentLine >= 7 )
										{
											break;
										}
										nCurrentLine++;
									}

									// Downward search from the dropped lane; it only runs if the
									// upward search found nothing.
									nCurrentLine = j;
									while(!_bSelectedLine)
									{
										if(nCurrentLine >= 0 && nCurrentLine < 7 )
										{
											if( !SelectorData.InGameData._LineArray[nCurrentLine] )
											{
												lineNum = nCurrentLine;
												_bSelectedLine = true;
												break;
											}
										}
										nCurrentLine--;
									}
								}
							}
						}

						// A new unit needs fewer than five allies on the field, a lane found by
						// the search, and no replacement already made by this card.
						if( SelectorData.InGameData._Summon.Count < 5 && _bSelectedLine == true && isOverCost == false )
						{
							if( card.IsActive() )
							{
								float currentCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._MainSummon.getAuraCost( card.getCardCost() );
								SelectorData.InGameData._fCurrentMana = currentCost;

								// The card's preview unit becomes fully opaque and is reused as
								// the summoned unit.
								card.setUnitAlpha(1f);

								SelectorLog.Instance.DebugLog("Create Summon Line: " + lineNum.ToString() + " Summon ID: " + card.getIndex().ToString());
								bool bNewSummon = false;
								// bNewSummon turns true if any enemy's local x minus the main
								// summon's local x is under 300, enemies behind it included.
								// Example: main summon at 100 and enemy at 350 gives 250, so the
								// unit spawns just ahead of the main summon.
								foreach( SummonObj SummonEnemy in SelectorData.InGameData._Enemy)
								{
									float x = SelectorData.InGameData._MainSummon.getObj().transform.localPosition.x;
									float y = SummonEnemy.getObj().transform.localPosition.x;
									float subResult = y - x;
									if(subResult < 300f)
									{
										bNewSummon = true;
									}
								}

								Vector3 summonPos;
								if(!bNewSummon)
								{
									// With no enemy that close, the unit spawns at the pointer's x
									// on the chosen lane's y.
									summonPos = new Vector3(vPos.x, _LineZone[lineNum].transform.position.y, 0f);
								}
								else
								{
									summonPos = new Vector3(SelectorData.InGameData._MainSummon.getObj().transform.position.x + 0.1f, _LineZone[lineNum].transform.position.y, 0f);
								}

								SelectorLog.Instance.DebugLog("Create Summon Line: " + lineNum.ToString() + " Summon ID: " + card.getIndex().ToString() + " Summon Character: " + card.getSummonObj().getUnitName() + " Summon Position: " + summonPos.ToString());
								
								card.getSummonObj().setLine(eSummonType._SUMMON_L, lineNum, - SelectorData.InGameData._fCurrentDistance, summonPos);
								card.getSummonObj().CreateMapIcon();
								card.getSummonObj().CreateCharIcon();
								card.getSummonObj().CreateHpIcon(eSummonType._SUMMON_L);
								// The unit is sent toward the maximum battle distance as soon as
								// it is placed.
								card.getSummonObj().MoveTo( SelectorData.InGameData._fMaxDistance );
                 
								SelectorData.InGameData._Summon.Add( card.getSummonObj() );
								card.CreateSubSkill();
								// Marking the lane occupied is what keeps the lane search from
								// choosing it again.
								SelectorData.InGameData._LineArray[lineNum] = true;
								SelectorData.InGameData._MainSummon.ActiveAura();

								card.Destroy();
								SelectorData.InGameData._Card.RemoveAt(i);
								_bSelectedLine = false;
								break;
							}
						}
					}
					else if( card.getCardType() == "spell" )
					{
						if( card.IsActive() )
						{

							// Targeted spells follow the arts rule, but mana is charged through
							// _Buff.getConvertFortune and the loop breaks after a cast.
							if( card.getTargetType() == "target" )
							{
								Vector3 v3Position = new Vector3 (vPos.x, vPos.y, 0f);
								bool isOver = false;
								if( card.getAllyType() == "ally" )
								{
									foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
									{
										if( summonObj.getSpellOver() )
										{
											isOver = true;
										}
									}
									if( isOver )
									{
										float currentSpellCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._Buff.getConvertFortune(card.getCardCost());
										SelectorData.InGameData._fCurrentMana = currentSpellCost;
										
										card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_L, v3Position);
										card.Destroy();
										SelectorData.InGameData._Card.RemoveAt(i);
										break;
									}
									else
									{
										// A release with no marked target clears that side's
										// highlights; the card stays in the list and CardCancel
										// returns it to the hand on a later frame.
										foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
										{
											summonObj.setTargeted(card.getCardElemental(), false);
											summonObj.setSpellOver(card.getCardElemental(), false);
										}
									}
								}
								else if( card.getAllyType() == "enemy" )
								{
									foreach( SummonObj enemyObj in SelectorData.InGameData._Enemy)
									{
										if( enemyObj.getSpellOver() )
										{
											isOver = true;
										}
									}
									if( isOver )
									{
										float currentSpellCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._Buff.getConvertFortune(card.getCardCost());
										SelectorData.InGameData._fCurrentMana = currentSpellCost;
										
										card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_R, v3Position);
										card.Destroy();
										SelectorData.InGameData._Card.RemoveAt(i);
										break;
									}
									else
									{
										foreach( SummonObj enemyObj in SelectorData.InGameData._Enemy)
										{
											enemyObj.setTargeted(card.getCardElemental(), false);
											enemyObj.setSpellOver(card.getCardElemental(), false);
										}
									}
								}
							}
							else
							{
								Vector3 v3Position = new Vector3 (vPos.x, vPos.y, 0f);
								// Card 1400028 picks a lane like a sign card, then summons a
								// random SHIGUNI card from _CardList instead of casting; mana is
								// charged only if such a card exists.
								if(card.getIndex() == 1400028)
								{	//소환 팔계
									_bSelectedLine = false;
									for( int j = 0; j < 7; j++ )
									{
										if( _LineZone[j].OverlapPoint(vPosition) )
										{
											if( !SelectorData.InGameData._LineArray[j] )
											{
												_bSelectedLine = true;
												lineNum = j;
											}
											else
											{
												int nCurrentLine = j;
												while(!_bSelectedLine)
												{
													if(nCurrentLine >= 0 && nCurrentLine < 7 )
													{
														if( !SelectorData.InGameData._LineArray[nCurrentLine] )
														{
															lineNum = nCurrentLine;
															_bSelectedLine = true;
															break;
														}
													}
													else if( nCurrentLine >= 7 )
													{
														break;
													}
													nCurrentLine++;
												}

												nCurrentLine = j;
												while(!_bSelectedLine)
												{
													if(nCurrentLine >= 0 && nCurrentLine < 7 )
													{
														if( !SelectorData.InGameData._LineArray[nCurrentLine] )
														{
															lineNum = nCurrentLine;
															_bSelectedLine = true;
															break;
														}
													}
													nCurrentLine--;
												}
											}
										}
									}

									if( SelectorData.InGameData._Summon.Count < 5 && _bSelectedLine == true )
                    				{
										List<int> shigaruni = new List<int>();
										// Indices are collected from the back, so the list holds
										// them from high to low.
										for (int index = SelectorData.InGameData._CardList.Count - 1; index >= 0; --index)
										{
											if (SelectorData.InGameData._CardList[index]._cardType == CARD_TYPE.SHIGUNI)
												shigaruni.Add(index);
										}
										if (shigaruni.Count > 0)
										{
											float currentSpellCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._Buff.getConvertFortune(card.getCardCost());
											SelectorData.InGameData._fCurrentMana = currentSpellCost;
											
											// Random.Range with integer bounds excludes the
											// maximum: 3 candidates yield 0, 1 or 2.
											int result = Random.Range(0, shigaruni.Count);
											Vector3 summonPos = new Vector3(SelectorData.InGameData._MainSummon.getObj().transform.position.x + 0.2f, _LineZone[lineNum].transform.position.y, 0f);
											// The card leaves the hand at once, while the unit
											// appears over 1.2 seconds and its lane is marked only
											// when the coroutine finishes.
											StartCoroutine(UnitSummon( shigaruni[result], lineNum, summonPos));
											card.Destroy();
											SelectorData.InGameData._Card.RemoveAt(i);
											break;
										}
									}
									// This break leaves the card loop whether or not the summon
									// happened, so this card never reaches the spell-zone branch
									// below.
									break;
								}
								// Other untargeted spells are cast only when released inside the
								// spell zone, on the side given by their ally type.
								if( _SpellCardZone.collider2D.OverlapPoint(vPosition) )
								{
									float currentSpellCost = SelectorData.InGameData._fCurrentMana - SelectorData.InGameData._Buff.getConvertFortune(card.getCardCost());      
									SelectorData.InGameData._fCurrentMana = currentSpellCost;

									if( card.getAllyType() == "ally" )
									{
										card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_L, v3Position);
									}
									else if( card.getAllyType() == "enemy" )
									{
										card.ActiveSpell(card.getIndex(), eSummonType._SUMMON_R, v3Position);
									}
									DisableSpell (card);

									card.Destroy();
									SelectorData.InGameData._Card.RemoveAt(i);
									break;
								}

								// A drop outside the spell zone clears highlights on both sides
								// and leaves the card in the hand.
								foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
								foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
								{
									summonObj.setTargeted(card.getCardElemental(), false);
									summonObj.setSpellOver(card.getCardElemental(), false);
								}
							}
						}
						else
						{

							// An inactive spell is never cast; releasing it only clears the
							// highlights it produced during the drag.
							foreach( SummonObj summonObj in SelectorData.InGameData._Enemy)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
							foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
							{
								summonObj.setTargeted(card.getCardElemental(), false);
								summonObj.setSpellOver(card.getCardElemental(), false);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns every regular hand card to its slot with touch state 1 and clears each charge
	/// overlay by hand index. The zone highlight and summon zone are hidden inside the loop, so
	/// with an empty hand they are left unchanged.
	/// </summary>
	void CardCancel()
	{
		for (int i = SelectorData.InGameData._Card.Count - 1; i >= 0; i--)
		{
			CardObj card = SelectorData.InGameData._Card[i];
			card.setSpeed(1000f);
			card.Deselected();
			_ChargeObj.setChargeOvered(i, false);
			_ZoneEff.HideGlobalZone();
			_SummonZoneObj.gameObject.SetActive(false);
			card.InitPositon();
			card.setTouchState(1);
			// Only spell cards are shown again, because only spells hide themselves during a drag.
			if( card.getCardType() == "spell" )
			{
				card.Show();
			}
		}
	}

	/// <summary>
	/// Clears spell highlights after a cast: targeted flags always, spell-over flags only for DoT
	/// cards.
	/// </summary>
	void DisableSpell(CardObj pCard)
	{
		_ZoneEff.HideGlobalZone();
		foreach( SummonObj summonObj in SelectorData.InGameData._Summon)
		{
			summonObj.setTargeted(pCard.getCardElemental(), false);
			if( pCard.getActionType() == "DoT" )	//지속
			{
				summonObj.setSpellOver(pCard.getCardElemental(), false);
			}
		}
		foreach( SummonObj enemyObj in SelectorData.InGameData._Enemy)
		{
			enemyObj.setTargeted(pCard.getCardElemental(), false);
			if( pCard.getActionType() == "DoT" )
			{
				enemyObj.setSpellOver(pCard.getCardElemental(), false);
			}
		}
	}

	/// <summary>
	/// Turns a card from _CardList into an allied unit with a staged entrance. StartCoroutine runs
	/// this body up to the first yield right away, so the card is removed from _CardList in the
	/// same frame the index was chosen. The unit starts invisible and plays target effect 20028 for
	/// 1.2 seconds. After 0.6 seconds it becomes opaque, and after another 0.6 seconds it starts
	/// moving and is registered.
	/// </summary>
	IEnumerator UnitSummon( int nIdx, int nLine, Vector3 v3)
	{
		CardBase pCardBase = SelectorData.InGameData._CardList[nIdx];
		if( null == pCardBase)
		{
			yield return null;
		}

		SelectorData.InGameData._CardList.RemoveAt(nIdx);
		SummonObj summonObj = new SummonObj ();
		// The count passed is taken after the card was removed from _CardList.
		summonObj.CreateUnit (pCardBase, eSummonType._SUMMON_L, SelectorData.InGameData._CardList.Count);
		summonObj.setAlpha(0f);
		// This unit's distance is offset by 300 compared with a normal sign summon.
		summonObj.setLine (eSummonType._SUMMON_L, nLine, - SelectorData.InGameData._fCurrentDistance+300f, v3);
		summonObj.CreateMapIcon();
		summonObj.CreateCharIcon ();
		summonObj.CreateHpIcon(eSummonType._SUMMON_L);
		summonObj.SpellTargetEff(20028, 1.2f);
		yield return new WaitForSeconds(0.6f);
		summonObj.setAlpha(1f);
		yield return new WaitForSeconds(0.6f);
		summonObj.MoveTo( SelectorData.InGameData._fMaxDistance );
		// The unit joins _Summon only after the 1.2-second wait, so until then it does not count
		// toward the five-summon cap.
		SelectorData.InGameData._Summon.Add( summonObj );
		summonObj.CreateSubSkill(pCardBase.SkillIdx, pCardBase.SkillLevel);
		// The lane is marked occupied only here, at the end of the entrance.
		SelectorData.InGameData._LineArray[nLine] = true;
		SelectorData.InGameData._MainSummon.ActiveAura();
	}
}
