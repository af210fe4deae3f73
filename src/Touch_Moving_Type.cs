/// <summary>
/// What a drag in the almanac moves: nothing, the unit list or the detail panel.
/// </summary>
public enum Touch_Moving_Type
{
	TOUCH_TYPE_NONE = 0,
	TOUCH_TYPE_SLOT = 1,
	TOUCH_TYPE_DETAIL_INFO = 2,
}
