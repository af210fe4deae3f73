/// <summary>
/// Sound kinds a character plays; TYPE_TOTAL_FX is the character step sound of
/// BaseObject.OnPlaySpawnSound.
/// </summary>
public static class DNSound
{
    public const byte TYPE_TOTAL_FX = (byte)OT_KIND.OT_CHARACTER;
}
