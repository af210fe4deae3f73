using UnityEngine;
using Xunit;

// Title, world map, inventory and almanac, driven by clicks inside the screens' hit rects.
public class ScreensTests
{
	const string Play = "click 460 140";			// GameTitleUI m_rectPlay (300, 85, 334, 114)
	const string Skip = "click 875 50";				// PrologueMain m_RectSkip (815, 25, 120, 50)
	const string Stage1 = "click 164 336";			// WorldMapUI m_RectStage[0] (100, 272, 128, 128)
	const string Stage8 = "click 484 166";			// WorldMapUI m_RectStage[7] (420, 102, 128, 128)
	const string Stage9 = "click 644 166";			// WorldMapUI m_RectStage[8] (580, 102, 128, 128)
	const string SackFirst = "click 539 411";		// InventoryUI m_RectSackView, first cell of the sack
	const string SlotFirst = "click 60 600";		// SlotItemMgr m_RectSlot, first slot of the column
	const string Start = "click 840 65";			// InventoryUI m_RectStart (740, 20, 200, 90)
	const string Upgrade = "click 280 35";			// InventoryUI m_RectUpgrade (160, 15, 240, 40)
	const string Almanac = "click 600 65";			// InventoryUI m_RectAlmanac (500, 20, 200, 90)
	const string Back = "click 900 570";			// InventoryUI m_RectBack, AlmanacUI m_RectExit (820, 507, 160, 128)

	// stage 7 cleared, so 8 is open; prologue and inventory tutorials seen
	static readonly object[] Stage7Cleared = { "topStage", 7, "stage7", 1, "Scene0", 1, "Tutorial3", 1, "Tutorial4", 1 };

	static Stage PlayedStage()
	{
		return GameObject.Find("Main Camera").GetComponent<PlayGameUI>().m_pMapObject.m_pStage;
	}

	[Fact]
	public void PlayShowsThePrologueTheFirstTimeAndTheWorldMapAfter()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 2", Play, "wait 3");
			Assert.Contains("scene Prologue", p.Log);
			p.Run(Skip, "wait 3");
			Assert.Contains("scene WorldMap", p.Log);

			using (GameRun q = p.Restart("GameTitle"))
			{
				q.Run("wait 2", Play, "wait 3");
				Assert.DoesNotContain("scene Prologue", q.Log);
				Assert.Contains("scene WorldMap", q.Log);
			}
		}
	}

	[Fact]
	public void StageChosenOnTheWorldMapIsLoaded()
	{
		using (GameRun p = new GameRun("WorldMap", Stage7Cleared))
		{
			p.Run("wait 2", Stage1, "wait 3");
			Assert.Contains("scene PlayGame", p.Log);
			Assert.Equal(1, PlayedStage().m_wRefID);
			Assert.Null(GameObject.Find("LoadingUI"));

			using (GameRun q = p.Restart("WorldMap"))
			{
				q.Run("wait 2", Stage8, "wait 3");
				Assert.DoesNotContain("scene PlayGame", q.Log);
				Assert.NotNull(GameObject.Find("Main Camera").GetComponent<InventoryUI>());
				Assert.Null(GameObject.Find("LoadingUI"));
				q.Run(Start, "wait 3");
				Assert.Equal(8, PlayedStage().m_wRefID);
			}
		}
	}

	[Fact]
	public void StagePastTheOpenOneCannotBeChosen()
	{
		using (GameRun p = new GameRun("WorldMap", Stage7Cleared))
		{
			p.Run("wait 2", Stage9, "wait 3");
			Assert.DoesNotContain("scene Inventory", p.Log);
			Assert.Equal(1, SingleTon.MyChar.m_wCurStageID);
		}
	}

	[Fact]
	public void UnitMovedIntoASlotIsInTheSlotBarAndStaysAfterARestart()
	{
		using (GameRun p = new GameRun("WorldMap", Stage7Cleared))
		{
			p.Run("wait 2", Stage8, "wait 3", SackFirst, "wait 1", Start, "wait 3");
			SlotItemMgr pBar = GameObject.Find("Main Camera").GetComponent<PlayGameUI>().m_pSlotItemMgr;
			Assert.Equal(1u, pBar.GetSlotItem(0).m_pItem.m_dwID);

			using (GameRun q = p.Restart("WorldMap"))
			{
				q.Run("wait 2", Stage8, "wait 3", Start, "wait 3");
				pBar = GameObject.Find("Main Camera").GetComponent<PlayGameUI>().m_pSlotItemMgr;
				Assert.Equal(1u, pBar.GetSlotItem(0).m_pItem.m_dwID);
			}
		}
	}

	// the inventory's slot column has the play screen's count for the map, 7 on map 3
	// and 8 from map 4; a tap on each of nine sack units fills it and no more.
	[Fact]
	public void InventoryTakesAsManyUnitsAsThePlaySlotBarOfTheMapHolds()
	{
		foreach (int nMap in new int[] { 3, 4 })
		{
			int nSlots = nMap == 3 ? 7 : 8;
			using (GameRun p = new GameRun("WorldMap", "topStage", nMap * 10 - 9, "Scene0", 1, "Tutorial3", 1, "Tutorial4", 1,
				"item1", "1000|1|1|", "item2", "1003|1|1|", "item3", "1006|1|1|", "item4", "1009|1|1|", "item5", "1012|1|1|",
				"item6", "1015|1|1|", "item7", "1018|1|1|", "item8", "1021|1|1|", "item9", "1045|1|1|", "createid", 10,
				"inven1", "0/1|1/2|2/3|3/4|4/5|5/6|6/7|7/8|8/9"))
			{
				p.Run("wait 2", "click " + (100 + 150 * (nMap - 1)) + " 488", "wait 1", Stage1, "wait 3");
				for (int i = 0; i < 9; i++) p.Run("click " + (539 + 120 * (i % 4)) + " " + (411 - 80 * (i / 4)));
				Assert.Equal(nSlots, SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetCount());

				p.Run("wait 1", Start, "wait 3");
				SlotItemMgr pBar = GameObject.Find("Main Camera").GetComponent<PlayGameUI>().m_pSlotItemMgr;
				Assert.Equal(nSlots, pBar.m_bSlotCount);
				Assert.Equal((uint)nSlots, pBar.GetSlotItem(nSlots - 1).m_pItem.m_dwID);
			}
		}
	}

	[Fact]
	public void UpgradeRaisesTheGradeForItsCostOnlyWithEnoughMoney()
	{
		foreach (int nMoney in new int[] { 5000, 1000 })
		{
			object[] prefs = { "topStage", 7, "stage7", 1, "Scene0", 1, "Tutorial3", 1, "Tutorial4", 1, "money", nMoney };
			using (GameRun p = new GameRun("WorldMap", prefs))
			{
				p.Run("wait 2", Stage8, "wait 3", SackFirst, "wait 1", Upgrade, "wait 1");
				Item pItem = SingleTon.MyChar.m_InventoryMgr.m_pSackInventory.GetItem(1u);
				// the first sack unit is item 1006, grade 1, upgrade cost 2000
				bool flagPaid = nMoney >= 2000;
				Assert.Equal(flagPaid ? 2 : 1, pItem.m_bGrade);
				Assert.Equal(flagPaid ? 1007 : 1006, pItem.m_wRefID);
				Assert.Equal(flagPaid ? nMoney - 2000 : nMoney, p.PrefInt("money"));
			}
		}
	}

	[Fact]
	public void AlmanacOpensFromTheInventoryAndItsBackButtonReturnsThere()
	{
		using (GameRun p = new GameRun("WorldMap", Stage7Cleared))
		{
			p.Run("wait 2", Stage8, "wait 3", Almanac, "wait 3");
			Assert.Contains("scene Almanac", p.Log);
			p.Run(Back, "wait 3");
			Assert.Equal(3, p.Log.Split("scene Inventory").Length);
			Assert.NotNull(GameObject.Find("Main Camera").GetComponent<InventoryUI>());
		}
	}

	// A new player's first inventory teaches the slots (a unit in, then out), the next visit the
	// upgrade; each ends by saving its flag.
	[Fact]
	public void InventoryTutorialsRunOnceEachAndSaveTheirFlags()
	{
		using (GameRun p = new GameRun("WorldMap", "topStage", 7, "stage7", 1, "Scene0", 1))
		{
			p.Run("wait 2", Stage8, "wait 15", SackFirst, "wait 20", SlotFirst, "wait 12");
			Assert.Equal(1, p.PrefInt("Tutorial3"));
			Assert.Equal(0, SingleTon.MyChar.m_InventoryMgr.m_pSlotInventory.GetCount());

			p.Run(Back, "wait 3", Stage8, "wait 12", SackFirst, "wait 10", Upgrade, "wait 10");
			Assert.Equal(1, p.PrefInt("Tutorial4"));
			Assert.Equal(2, SingleTon.MyChar.m_InventoryMgr.m_pSackInventory.GetItem(1u).m_bGrade);
		}
	}

	// almanac, title credits, prologue
	static int Count(string szLog, string szText) { return szLog.Split(szText).Length - 1; }

	static int Live(string szName) { return Engine.Objects.FindAll(go => go.name == szName).Count; }

	// A short press on an almanac slot, then on its back button, runs each once: a touch at its
	// release, a held mouse button again only after the click delay.
	[Fact]
	public void AlmanacRunsAPressOnceOnATouchScreenAndWithTheMouse()
	{
		foreach (bool flagAndroid in new bool[] { true, false })
		{
			using (GameRun p = new GameRun("WorldMap", flagAndroid, Stage7Cleared))
			{
				p.Run("wait 2", Stage8, "wait 3", Almanac, "wait 3");
				int nClicks = Count(p.Log, "play fx_0001");
				p.Run("drag 60 440 60 440", "wait 1");
				Assert.Equal(nClicks + 1, Count(p.Log, "play fx_0001"));
				p.Run("drag 900 570 900 570", "wait 3");
				Assert.Equal(nClicks + 2, Count(p.Log, "play fx_0001"));
				Assert.Equal(2, Count(p.Log, "scene Inventory"));
			}
		}
	}

	// The credits' close button pressed twice gives back one title.
	[Fact]
	public void CreditsClosedTwiceGiveBackOneTitle()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 2", "click 75 50", "wait 1", "click 80 314", "wait 1", "click 900 590", "wait 0.4", "click 920 600", "wait 2");
			Assert.Equal(1, Live("MainTitle"));
		}
	}

	// The camera pans on, level, through the prologue's last caption cue at 17 s.
	[Fact]
	public void PrologueCameraPansOnThroughTheLastCue()
	{
		using (GameRun p = new GameRun("Prologue"))
		{
			p.Run("wait 16.9");
			Transform pCamera = GameObject.Find("Main Camera").transform;
			for (int i = 0; i < 50; i++)
			{
				float x = pCamera.position.x;
				p.Game.Frame();
				Assert.True(pCamera.position.x >= x);
				Assert.Equal(0f, pCamera.position.y);
			}
		}
	}
}
