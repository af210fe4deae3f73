/// <summary>
/// Character movement abilities, numbered zero to three, starting at Fixed.
/// </summary>
internal enum CharAbility
{
    Fixed = 0x0,
    Move = 0x1,
    Straight = 0x2,
    Curve = 0x3
}
