/// <summary>
/// The object type (m_bType) of a defence; the value of ObjectType.Defence.
/// </summary>
public static class DogmaType
{
    public const byte defence = (byte)ObjectType.Defence;
}
