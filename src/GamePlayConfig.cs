/// <summary>
/// Play constants. EFFECT_ID names effect template IDs for MapObject.OnAddEffect.
/// </summary>
public class GamePlayConfig
{
	public enum EFFECT_ID
	{
		HIT_SEVEN = 50,		// the flash played when a magic opens
		HIT_EIGHT = 51,
	}
}
