/// <summary>
/// AI states as BaseObject reads them. AS_DIE is the one die status of every unit: Character,
/// Defence and Monster write it under their own names, and a mushroom is marked dead with 8.
/// </summary>
internal enum AI_STATUS
{
    AS_IDLE = 0,
    AS_DIE = 8
}
