/// <summary>
/// Attack kinds as distinct bits, with None as zero and no bit set.
/// </summary>
internal enum AttackType
{
    None = 0x0,
    Close = 0x1,
    Long = 0x2,
    Skill = 0x4,
    Etc = 0x8
}
