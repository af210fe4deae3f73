/// <summary>
/// Shadow sizes in pixels. The first eight index GlobalData.g_TexShadow.
/// </summary>
internal enum SHADOWSIZE
{
    SHADOW_32x8 = 0,
    SHADOW_64x8 = 1,
    SHADOW_64x16 = 2,
    SHADOW_64x32 = 3,
    SHADOW_128x8 = 4,
    SHADOW_128x16 = 5,
    SHADOW_256x16 = 6,
    SHADOW_128x32 = 7,
    SHADOW_128x64 = 8,
    SHADOW_0x0 = 9
}
