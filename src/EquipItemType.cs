/// <summary>
/// Equip item kinds: none, character or use, numbered zero to two.
/// </summary>
internal enum EquipItemType
{
    NONE = 0x0,
    CHARACTER = 0x1,
    USE = 0x2
}
