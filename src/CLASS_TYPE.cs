/// <summary>
/// Store goods_id of extensions, the ReqItemStore idx: 0 card binder slots, 1 deck slot.
/// </summary>
public enum CLASS_TYPE
{
	BINDER_CLASS = 0,
	DECK_SLOT_EXTEND = 1,
}
