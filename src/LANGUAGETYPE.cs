/// <summary>
/// Language set with GameConfig.SetLanguage (cast to byte); Korean is 0.
/// </summary>
public enum LANGUAGETYPE
{
	KOREAN = 0,
}
