// Stands in for UnityEngine's immediate GUI and GUIText: nothing is drawn; text, colours and styles are kept.
using System;

namespace UnityEngine
{
	public class GUISkin : Object
	{
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		// a plain measure: wide glyphs (Hangul, CJK) one em, others half an em, one em a line
		public Vector2 CalcSize(GUIContent content)
		{
			float fEm = fontSize > 0 ? fontSize : 16;
			float fWidth = 0f, fLine = 0f;
			int nLines = 1;
			foreach (char c in content.text ?? "")
			{
				if (c == '\n') { nLines++; fLine = 0f; continue; }
				fLine += c >= 0x1100 ? fEm : fEm * 0.5f;
				if (fLine > fWidth) fWidth = fLine;
			}
			return new Vector2(fWidth, nLines * fEm);
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;			// null: the default skin

		// nothing is drawn
		public static void DrawTexture(Rect position, Texture image) { }

		internal static void Reset()
		{
			color = Color.white;
			depth = 0;
			skin = null;
		}
	}

	// screen text; its transform.position x, y are viewport (0..1) coordinates, as in Unity
	public class GUIText : Component
	{
		public string text = "";
		public Material material = new Material("Font Material");
		public int fontSize;
	}
}
