/// <summary>
/// Object types as PlayGameMain names them; the values of ObjectType.
/// </summary>
internal enum BaseObjectType
{
    Mob = (int)ObjectType.Mob
}
