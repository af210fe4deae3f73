/// <summary>
/// Object types (m_bType) as Character names them; the values of ObjectType.
/// </summary>
public static class PlayerType
{
    public const byte CHARACTER = (byte)ObjectType.Character;
    public const byte MONSTER = (byte)ObjectType.Mob;
    // Stone.HaveOtherPlayObject compares it with m_bType, so only characters count.
    public const byte ONLY_CHARACTER = (byte)ObjectType.Character;
}
