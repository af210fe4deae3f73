/// <summary>
/// Shot types (DefenceTemplate.GetShotType()). A direction shot is lobbed at the enemy found and
/// needs one; any other shot flies straight down the lane.
/// </summary>
public static class DefenceShotType
{
    public const byte shot_type_direction = 1;
}
