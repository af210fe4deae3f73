/// <summary>
/// Buff types as Defence reads them; the stun is BuffInfo.HITTED, which Monster sends.
/// </summary>
public static class BuffInfoType
{
    public const byte stunning = BuffInfo.HITTED;
}
