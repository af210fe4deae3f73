/// <summary>
/// Stage kinds numbered from Tutorial at zero through Etc at four.
/// </summary>
internal enum StageType
{
    Tutorial = 0x0,
    Normal = 0x1,
    Rare = 0x2,
    Boss = 0x3,
    Etc = 0x4
}
