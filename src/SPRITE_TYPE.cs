/// <summary>
/// DNSpriteManager types. A unit's body plays only its current sprite.
/// </summary>
internal enum SPRITE_TYPE
{
    BODY = 2
}
