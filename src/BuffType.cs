/// <summary>
/// Buff kinds; Poison, Liquid and Ice are 0 to 2, the rest 11 and 12.
/// </summary>
internal enum BuffType
{
    Poison = 0x0,
    Liquid = 0x1,
    Ice = 0x2,
    APUp = 0xB,
    MoveUp = 0xC
}
