/// <summary>
/// Item use flags as distinct bits, so several can combine; None is zero.
/// </summary>
internal enum eItemUseFlag
{
    eItemUseFlag_None = 0x0,
    eItemUseFlag_ShowShop = 0x1,
    eItemUseFlag_ShopSale = 0x2,
    eItemUseFlag_CanSell = 0x4
}
