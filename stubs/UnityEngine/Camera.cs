// Stands in for UnityEngine.Camera: the scene's orthographic "Main Camera" (unrotated, looking along +z) and its screen mapping.
using System;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 10f;

		// the first live camera tagged "MainCamera"
		public static Camera main { get { return Engine.FindMainCamera(); } }
		public static Camera mainCamera { get { return Engine.FindMainCamera(); } }

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		// screen pixels (origin bottom-left), z = distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float f = UnitsPerPixel;
			return new Vector3(c.x + (position.x - Screen.width * 0.5f) * f,
			                   c.y + (position.y - Screen.height * 0.5f) * f,
			                   c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float f = UnitsPerPixel;
			return new Vector3((position.x - c.x) / f + Screen.width * 0.5f,
			                   (position.y - c.y) / f + Screen.height * 0.5f,
			                   position.z - c.z);
		}
	}

	public static class Screen
	{
		internal static int s_nWidth = 960;
		internal static int s_nHeight = 640;

		public static int width { get { return s_nWidth; } }
		public static int height { get { return s_nHeight; } }
	}
}
