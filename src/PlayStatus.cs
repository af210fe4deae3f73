/// <summary>
/// Setup steps are numbered in the order they run, before Ready and Play.
/// </summary>
internal enum PlayStatus
{
    None = 0x0,
    BG_Setup = 0x1,
    Stone_Setup = 0x2,
    // The stones' drop is the stone step: below Play, so the play UI still waits.
    AllStone_DropDown = Stone_Setup,
    Stone_DropDown = Stone_Setup,
    Object_Setup = 0x3,
    Ready = 0x4,
    Play = 0x5,
    End = 0x6
}
