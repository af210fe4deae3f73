/// <summary>
/// Session stages from login through play to logout, with NONE at zero.
/// </summary>
internal enum GameMode
{
    NONE = 0x0,
    LOGIN = 0x1,
    READY = 0x2,
    PLAYING = 0x3,
    PLAYEND = 0x4,
    LOGOUT = 0x5
}
