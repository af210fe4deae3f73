/// <summary>
/// Points of BaseObject.GetPosition; any other value (0) is the box centre.
/// </summary>
internal enum PIVOT_POINT
{
    PP_TOP = 1,
    PP_LEFT = 2,
    PP_RIGHT = 3,
    PP_BOTTOM = 4
}
