/// <summary>
/// Missile move types. A KingMob shot hits only the king; it is a type of its own, after
/// AnimationEffect's 1 to 10, so the straight (2) and lobbed (6) shots scan the lanes.
/// </summary>
internal enum BulletType
{
    KingMob = 11
}
