/// <summary>
/// A defence's attack type (the template's m_wAttackType): 0 never attacks (barricades, candy,
/// statues), 1 hits in melee, 2 shoots, as Monster reads 1 melee and 2 ranged.
/// </summary>
public static class DefenceAttackType
{
    public const ushort no_attack = 0;
    public const ushort attack = 1;
    public const ushort shot = 2;
}
