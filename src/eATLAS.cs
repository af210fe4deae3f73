/// <summary>
/// Material slot that a texture goes to (the int of GlobalData.ChangeTexture); the game atlas is
/// the first.
/// </summary>
public enum eATLAS
{
	ATLAS_GAME = 0,
}
