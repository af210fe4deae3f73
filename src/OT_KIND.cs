/// <summary>
/// Object types as BaseObject reads m_bType; the values of ObjectType. OnPlaySpawnSound also takes
/// OT_CHARACTER and OT_MONSTER as the kind of step sound.
/// </summary>
internal enum OT_KIND
{
    OT_CHARACTER = (int)ObjectType.Character,
    OT_MONSTER = (int)ObjectType.Mob,
    OT_GATE = (int)ObjectType.Defence
}
