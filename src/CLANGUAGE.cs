/// <summary>
/// Values of GameConfig.GetLanguage(), compared with it directly.
/// </summary>
public static class CLANGUAGE
{
	public const byte CL_KO = 0;
	public const byte CL_EN = 1;
}
