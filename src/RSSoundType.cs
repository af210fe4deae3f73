/// <summary>
/// RSSound.m_bType of a music track.
/// </summary>
internal enum RSSoundType
{
    BGM = 1
}
