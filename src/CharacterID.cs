/// <summary>
/// Fighter character IDs, three grades each after the workers 1 to 3. TEIN and WOODEN are the
/// small warriors.
/// </summary>
public static class CharacterID
{
    public const ushort TEIN = 4;
    public const ushort TEIN_GRADE2 = 5;
    public const ushort TEIN_GRADE3 = 6;
    public const ushort WOODEN = 7;
    public const ushort WOODEN_GRADE2 = 8;
    public const ushort WOODEN_GRADE3 = 9;
    public const ushort IRONMAN = 10;
    public const ushort IRONMAN_GRADE2 = 11;
    public const ushort IRONMAN_GRADE3 = 12;
}
