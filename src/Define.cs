/// <summary>
/// Shared constants of the UI and play: UI template IDs, gauge parts, ability types, play state.
/// </summary>
public class Define
{
	// UI template IDs
	public enum UITYPE
	{
		GAGE_UNIT = 5,		// the almanac set: its object 0 is the plain textured quad
	}

	// objects of the gauge UI template; both are the plain textured quad
	public enum GAGETYPE
	{
		ABILIY_LIFE = 0,
		GAGE = 0,
	}

	// gauge segment tints (1 to 3) and the segments of a gauge row
	public enum GAGE
	{
		LEFT = 1,
		CENTER = 2,
		RIGHT = 3,
		MAX = 10,
	}

	// slot abilities run 0 to 8, 9 is the common one, 10 to 12 the magics
	public enum ABILITY
	{
		BUILD = 9,
	}

	// ability icons of the stat panel
	public enum ABILITYSLOT
	{
		MAX_SLOT = 4,
	}

	// PlayGameMain status (PlayStatus.Play)
	public enum PLAYGAME
	{
		GAME = 5,
	}
}
