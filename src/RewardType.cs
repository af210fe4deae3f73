/// <summary>
/// Reward kinds; Gold and Character share the value one, so they compare equal.
/// </summary>
internal enum RewardType
{
    None = 0x0,
    Gold = 0x1,
    Character = 0x1,
    Monster = 0x2,
    Etc = 0x3
}
