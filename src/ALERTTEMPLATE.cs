/// <summary>
/// Alerts of a stage's timeline: an alert row of count 1 is GETREADY and of count 2 is GO, the two
/// alerts PlayGameMain.OnAlertDisplay shows. STIR shows nothing.
/// </summary>
internal enum ALERTTEMPLATE
{
    GETREADY = 1,
    GO = 2,
    STIR = 3
}
