/// <summary>
/// Voice settings. LANGUAGE holds the values of GameConfig.GetLanguage().
/// </summary>
public class CGlobalVoice
{
	public static class LANGUAGE
	{
		public const byte KOREA = 0;
		public const byte ENGLISH = 1;
	}
}
