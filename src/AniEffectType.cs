/// <summary>
/// Effect type of a character's walk: a move to a target point that ends there.
/// </summary>
public static class AniEffectType
{
    public const byte PLAYER_MOVE_TYPE = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE;
}
