/// <summary>
/// Defence AI states and sprite types. A stand sprite is its type itself (OnStand(1) shows sprite
/// 1), attack sprites are 20 plus the type, hit 30 plus, die 40 plus. DIE is the die status that
/// BaseObject.IsDie tests.
/// </summary>
public static class AIStatusType
{
    // sprite types
    public const byte STAND_1 = 1;
    public const byte STAND_2 = 2;      // waiting out the cooldown, or eating
    public const byte STAND_3 = 3;
    public const byte ATTACK_1 = 1;
    public const byte HITED_1 = 1;
    public const byte DIE_1 = 1;
    public const byte MOVE_1 = 1;

    // AI states (m_wAIStatus)
    public const ushort STAND = 0;
    public const ushort MOVE = 1;
    public const ushort ATTACK = 2;
    public const ushort HITED = 4;
    public const ushort DIE = (ushort)AI_STATUS.AS_DIE;
}
