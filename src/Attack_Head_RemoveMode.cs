/// <summary>
/// Where a defence's straight shot is sent: to the mob end of its lane, where MissileObject.SetUp
/// aims when the target type is ObjectType.Mob.
/// </summary>
public static class Attack_Head_RemoveMode
{
    public const byte both = (byte)ObjectType.Mob;
}
