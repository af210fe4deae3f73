/// <summary>
/// Kinds of pickup: item, weapon, money or heart, numbered zero to three.
/// </summary>
internal enum Category
{
    Item = 0x0,
    Weapon = 0x1,
    Money = 0x2,
    Heart = 0x3
}
