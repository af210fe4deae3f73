/// <summary>
/// What is drawn under an object: its shadow (the type a new ShadowObject has), or one of the two
/// magic circles, ATTACK under a unit protected from ice and HOPE under one protected from the
/// ptera king.
/// </summary>
internal enum SHADOWTYPE
{
    SHADOW_OBJECT = 0,
    SHADOW_ATTACK = 1,
    SHADOW_HOPE = 2
}
