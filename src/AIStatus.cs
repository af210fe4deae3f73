/// <summary>
/// Distinct bit values for AI states; Stand is zero, with no bit set.
/// </summary>
internal enum AIStatus
{
    Stand = 0x0,
    Move = 0x1,
    Attack = 0x2,
    Hitted = 0x4,
    Die = 0x8,
    Spawn = 0x10,
    Defence = 0x20,
    Getting = 0x40,
    Burnning = 0x80
}
