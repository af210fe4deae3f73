/// <summary>
/// Stone numbers that spawns may use. Obstacle is the end (not included) of the obstacle stones, as
/// DinoMapInfo.GetListObstacleSpawnStone stops before stone 7.
/// </summary>
internal enum SpawnArray
{
    Obstacle = 7
}
