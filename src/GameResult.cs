/// <summary>
/// Outcome of a stage; values start at one, so zero names no member.
/// </summary>
internal enum GameResult
{
    Lose = 0x1,
    Win = 0x2,
    Next = 0x3
}
