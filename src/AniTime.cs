/// <summary>
/// Lengths of character animations, in seconds.
/// </summary>
public static class AniTime
{
    // A hit holds the AI for 1 s, as a defence's hit does.
    public const float HITTED_TIME = 1.0f;
}
