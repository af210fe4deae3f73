/// <summary>
/// Texture stages of a barricade, in the order it wears down.
/// </summary>
public static class DefenceStatus
{
    public const byte normal = 0;
    public const byte chapped1 = 1;     // below 2/3 of its hp
    public const byte chapped2 = 2;     // below 1/3 of its hp
}
