/// <summary>
/// Fade directions, including the two combined orders, numbered zero to three.
/// </summary>
internal enum FadeType
{
    IN = 0x0,
    OUT = 0x1,
    INOUT = 0x2,
    OUTIN = 0x3
}
