/// <summary>
/// PlayGameMain.m_bGameResult once a stage ends; 0 while it plays.
/// </summary>
internal enum PlayGameResult
{
    Victory = 1,
    Defeat = 2
}
