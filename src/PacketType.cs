/// <summary>
/// Packet direction, read or write, with NONE at zero for neither.
/// </summary>
internal enum PacketType
{
    NONE = 0x0,
    Read = 0x1,
    Write = 0x2
}
