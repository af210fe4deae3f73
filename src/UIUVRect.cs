using UnityEngine;

/// <summary>
/// Where one frame of an atlas sits in UV space. The frame's pixel rect comes from the JSON, with
/// its origin at the top left; UVs start at the bottom left, so the frame's lower-left corner is
/// its bottom edge counted from the bottom of the atlas.
/// </summary>
public class UIUVRect
{
	public Vector2 lowerLeftUV;

	public UIUVRect(int x, int y, int w, int h, Vector2 vTextureSize)
	{
		lowerLeftUV = new Vector2(x / vTextureSize.x, 1.0f - (y + h) / vTextureSize.y);
	}
}
