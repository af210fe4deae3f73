/// <summary>
/// Inventory kinds: none, sack or slot, numbered zero to two.
/// </summary>
internal enum InventoryType
{
    NONE = 0x0,
    SACK = 0x1,
    SLOT = 0x2
}
