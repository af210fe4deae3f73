/// <summary>
/// PlayGameUI.m_bStatus; None (0) is the game playing, with no popup or result shown.
/// </summary>
internal enum PlayGameUIStatus
{
    None = 0
}
