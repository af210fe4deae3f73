/*
 * Runs the game from its title or world map through host commands and checks the saved profile
 * across a restart, the quit popup's hit area and language choice. Restart reuses the same prefs
 * file, so values saved in the first run are read back by the second.
 */
using UnityEngine;
using Xunit;

public class CoreTests
{
	const string PLAY = "click 460 140";	// the title's Play button
	const string SKIP = "click 875 50";		// the prologue's Skip button

	[Fact]
	public void SavedProfileSurvivesRestart()
	{
		using (GameRun p = new GameRun("GameTitle", "money", 9000))
		{
			// the prologue, once seen, is saved as such
			p.Run("wait 1", PLAY, "wait 3", SKIP, "wait 2");
			Assert.Contains("scene Prologue", p.Log);
			Assert.Contains("scene WorldMap", p.Log);

			// With the same prefs file the prologue is not shown again, and the seeded 9000 money
			// is still there.
			GameRun q = p.Restart("GameTitle");
			q.Run("wait 1", PLAY, "wait 3");
			Assert.Contains("scene WorldMap", q.Log);
			Assert.DoesNotContain("scene Prologue", q.Log);
			Assert.Equal(9000u, SingleTon.MyChar.m_dwMoney);
		}
	}

	[Fact]
	public void PopupButtonTakesTheClickWhereItIsDrawn()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 1", "key Escape", "wait 0.5");
			// the quad placed by SizeControl.initObj against the rect of SizeControl.GetWorldRect
			Bounds b = GameObject.Find("Main Camera/Popup/PopupYes").renderer.bounds;
			// The quad's corners, projected to the screen, must match g_RectPopupBtn[0] to one
			// decimal, so the drawn button and its hit rect agree.
			Vector3 vMin = Camera.main.WorldToScreenPoint(b.center - b.size * 0.5f);
			Vector3 vMax = Camera.main.WorldToScreenPoint(b.center + b.size * 0.5f);
			Rect rect = GlobalData.g_RectPopupBtn[0];
			Assert.Equal(rect.xMin, vMin.x, 1);
			Assert.Equal(rect.yMin, vMin.y, 1);
			Assert.Equal(rect.xMax, vMax.x, 1);
			Assert.Equal(rect.yMax, vMax.y, 1);

			p.Game.Click(rect.x + rect.width / 2, rect.y + rect.height / 2);
			Assert.Contains("quit", p.Log);
		}
	}

	[Fact]
	public void LanguageChoosesTheText()
	{
		string[] szText = new string[2];
		try
		{
			// Each language gets a fresh GameRun on the world map, and the quit popup's text is
			// read there.
			for (byte bLanguage = 0; bLanguage < 2; bLanguage++)
			{
				GameConfig.SetLanguage(bLanguage);
				using (GameRun p = new GameRun("WorldMap"))
				{
					p.Run("wait 1", "key Escape", "wait 0.5");
					szText[bLanguage] = GameObject.Find("Main Camera/Popup/GUIText").guiText.text;
				}
			}
		}
		finally
		{
			GameConfig.SetLanguage(0);	// as the title sets it
		}
		// Language 1 gives the English text, and language 0 must give a different one.
		Assert.Equal("Do you want Quit?", szText[1]);
		Assert.NotEqual(szText[1], szText[0]);
	}
}
