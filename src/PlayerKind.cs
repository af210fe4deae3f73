/// <summary>
/// Character kinds (m_bKind). Fighters are the kinds above WORKER.
/// </summary>
public static class PlayerKind
{
    public const byte WORKER = (byte)ObjectTemplate.KIND_CHARACTER.WORKER;
}
