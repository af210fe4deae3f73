/// <summary>
/// Languages of the text; NATION cast to byte is a value of GameConfig.GetLanguage().
/// </summary>
public class Language
{
	public enum NATION
	{
		KOR = 0,
		ENG = 1,
	}
}
