/// <summary>
/// The monsters a character looks for on the stone ahead: any of them; the small warriors leave
/// the flyers out themselves.
/// </summary>
internal enum MobStoneType
{
    FORWARD = (int)EnumMonsterMove.Ground
}
