/// <summary>
/// Effect type of a character kicked out: an arc up and over to the target.
/// </summary>
public static class AnimationEffectType
{
    public const byte MOVE_TO_TARGET_UP = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_ARC_MOVE;
}
