/// <summary>
/// Effect types PlayGameMain plays: a dropping stone moves to its place (FadeIn), a flick shakes
/// the object with the direction OnAnimationEffect gives it.
/// </summary>
internal enum AnimationEffectStatus
{
    FlickFlick = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_VIBRATION,
    FadeIn = AnimationEffectMgr.EFFECT_TYPE.EFFECT_TYPE_TARGET_MOVE
}
