/// <summary>
/// Line options as distinct bits, None being zero and Five being sixteen.
/// </summary>
internal enum StoneLineOpton
{
    None = 0x0,
    One = 0x1,
    Two = 0x2,
    Three = 0x4,
    Four = 0x8,
    Five = 0x10
}
