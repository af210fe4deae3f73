/// <summary>
/// The object type a defence looks for on a stone; the value of ObjectType.Mob.
/// </summary>
public static class ObjectKind
{
    public const byte object_kind_enemy = (byte)ObjectType.Mob;
}
