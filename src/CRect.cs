using UnityEngine;

/// <summary>
/// A named rect of RectManager. It is a class, so the manager and the UI components that got it
/// share one rect when the manager sets its values.
/// </summary>
public class CRect
{
	public Rect rect;

	public void Init(float x, float y, float width, float height)
	{
		rect = new Rect(x, y, width, height);
	}
}
