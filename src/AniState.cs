/// <summary>
/// Character facings and AI states. A sprite id is its animation base plus the facing (plus 4 for a
/// worker that carries, plus 1 at low hp), so the default facing DRESS_DOWN is 1, the stand sprite
/// that MapObject asks for with OnStand(1). DIE is the die status that BaseObject.IsDie tests.
/// </summary>
public static class AniState
{
    // facings (sprite offsets)
    public const byte DRESS_DOWN = 1;
    public const byte DRESS_RIGHT = 2;
    public const byte DRESS_LEFT = 3;
    public const byte DRESS_UP = 4;

    // AI states (m_wAIStatus)
    public const ushort STAND = 0;
    public const ushort WALK = 1;
    public const ushort ATTACK = 2;
    public const ushort HITTED = 4;
    public const ushort DIE = (ushort)AI_STATUS.AS_DIE;
    public const ushort AIPATROL = 0x10;
    public const ushort MAIN_ROOM = 0x20;   // not yet placed: nothing to do
    public const ushort WORKING = 0x40;
}
