/// <summary>
/// Animation ids for each action, spaced ten apart from Stand at zero.
/// </summary>
internal enum AnimationID
{
    Stand = 0x0,
    Move = 10,
    Attack = 20,
    Hitted = 30,
    Die = 40,
    Spawn = 50,
    Defence = 60,
    Getting = 70,
    Skill = 80,
    Burnning = 90
}
