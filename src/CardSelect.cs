/// <summary>
/// Called by UICMSelect when a card is picked (selected true) or unpicked (false); uid is the
/// card's database index.
/// </summary>
public delegate void CardSelect( long uid, bool selected );
