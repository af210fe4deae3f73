/// <summary>
/// Kinds of game object; All, at six, comes after every single kind.
/// </summary>
internal enum ObjectType
{
    None = 0x0,
    Character = 0x1,
    Mob = 0x2,
    Defence = 0x3,
    Resource = 0x4,
    Etc = 0x5,
    All = 0x6
}
