/// <summary>
/// Move filters of Stone.GetPlayObject: Ground takes any monster, Fly only flyers, and any other
/// value (Defence passes 1) only monsters that do not fly.
/// </summary>
internal enum EnumMonsterMove
{
    Ground = 0,
    Fly = 2
}
