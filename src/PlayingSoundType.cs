/// <summary>
/// Sound kinds a monster plays; Spawn is the monster step sound of BaseObject.OnPlaySpawnSound.
/// </summary>
internal enum PlayingSoundType
{
    Spawn = (int)OT_KIND.OT_MONSTER
}
