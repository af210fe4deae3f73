using System.Collections;
using UnityEngine;
using Xunit;

// A normal stage from the world map through the inventory, its clear, its loss
// and the pause menu, driven by clicks inside the hit rects of the screens.
public class PlayTests
{
	const string Start = "click 840 65";			// InventoryUI m_RectStart (740, 20, 200, 90)
	const string Retry = "click 335 90";			// PlayGameUI m_RectClear[0] (210, 55, 250, 70), clear screen
	const string Next = "click 635 90";				// m_RectClear[1] (510, 55, 250, 70)
	const string End = "click 640 90";				// m_RectClear[2] (320, 55, 645, 70), new unit screen
	const string LoseRetry = "click 480 90";		// m_RectClear[3] (355, 55, 250, 70), lose screen
	const string WorldMap = "click 894 576";		// m_RectClear[4] (830, 512, 128, 128)
	const string Menu = "click 919 603";			// m_RectMenuBtn (880, 568, 79, 71)
	const string Cancel = "click 652 598";			// SkillObject rects (620 | 705 | 790, 566, 64, 64)
	const string Thunder = "click 737 598";
	const string Fire = "click 822 598";
	const string Bgm = "click 397 220";				// m_RectOption[3] (335, 160, 125, 120)
	const string Fx = "click 557 220";				// m_RectOption[4] (495, 160, 125, 120)
	const string Close = "click 681 529";			// m_RectOption[0] (656, 504, 50, 50)
	const string Restart = "click 482 445";			// m_RectOption[1] (275, 410, 415, 70)
	const string PopupWorldMap = "click 482 345";	// m_RectOption[2] (275, 310, 415, 70)
	const string Yes = "click 364 268";				// GlobalData.g_RectPopupBtn[0]
	const string Lane0 = "click 614 256";			// the first stones of three lanes (world x 4.2; y -2, -5, 1)
	const string Lane1 = "click 614 160";
	const string Lane2 = "click 614 352";

	// SlotItemMgr m_RectSlot: a slot is 79 px high, the first at the top
	static string Slot(int n)
	{
		return "click 67 " + (594 - 79 * n);
	}

	static string ClickAt(Vector3 vWorld)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(vWorld);
		return "click " + (int)v.x + " " + (int)v.y;
	}

	static PlayGameUI UI()
	{
		return GameObject.Find("Main Camera").GetComponent<PlayGameUI>();
	}

	static Stage Played()
	{
		return UI().m_pMapObject.m_pStage;
	}

	static ArrayList Objects(BaseObject.OBJECTTYPE eType)
	{
		return UI().m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)eType);
	}

	// a profile that has played up to nStage: a worker, a stone warrior, a pig warrior, a bowman
	// and a cannibal in the slots (50, 100, 120, 120, 200 beans); the stage is chosen on the world
	// map and started from the inventory
	static GameRun Stage(int nStage, params string[] commands)
	{
		GameRun p = new GameRun("WorldMap", "topStage", nStage, "money", 5000, "Tutorial3", 1, "Tutorial4", 1, "BGMSound", 1, "FXSound", 1,
			"item1", "1000|1|1|", "item2", "1003|1|1|", "item3", "1006|1|1|", "item4", "1045|1|1|", "item5", "1030|1|1|", "createid", 6,
			"inven1", "0/1|1/2|2/3|3/4|4/5", "inven2", "0/1|1/2|2/3|3/4|4/5");
		int i = (nStage - 1) % 10;
		p.Run("wait 2", "click " + (100 + 150 * ((nStage - 1) / 10)) + " 488", "wait 1",
			"click " + (164 + 160 * (i % 5)) + " " + (336 - 170 * (i / 5)), "wait 3", Start);
		p.Run(commands);
		return p;
	}

	// a perfect defence: once nThrough dinosaurs have taken a heart, each dinosaur dies as the
	// thunder magic kills one (SkillEffectMgr.OnHitSkill), until the stage ends
	static void Defend(GameRun p, int nThrough)
	{
		for (int n = 0; n < 400 && UI().m_bStatus == 0; n++)
		{
			if (Played().m_wHeart <= 5 - nThrough)
			{
				foreach (Monster pMob in Objects(BaseObject.OBJECTTYPE.MONSTER).ToArray())
				{
					if (!pMob.IsObstacleMonster() && !pMob.IsDie() && pMob.OnDamage(pMob.m_BaseInfo.m_fHp, null))
						pMob.OnDie();
				}
			}
			p.Run("wait 0.5");
		}
	}

	static int Count(string szText, string szLog)
	{
		return szLog.Split(szText).Length - 1;
	}

	[Fact]
	public void NormalStageBuysUnitsFightsLosesAHeartAndCastsTheOpenMagics()
	{
		using (GameRun p = Stage(7))
		{
			// the loading screen stands over the scene while it is built
			for (int n = 0; n < 200 && !p.Log.Contains("scene PlayGame"); n++) p.Game.Frame();
			p.Game.Frames(2);
			Assert.NotNull(GameObject.Find("LoadingUI/LoadingBG"));
			p.Run("wait 10");
			Stage s = Played();
			Assert.Equal(7, s.m_wRefID);
			Assert.Equal(0, UI().m_bStatus);
			Assert.Equal(300u, s.m_dwGainResource);

			// a worker on the mushroom patch costs 50 and brings its load home
			Resource pPatch = null;
			foreach (Resource r in Objects(BaseObject.OBJECTTYPE.RESOURCE)) if (!r.IsMush()) pPatch = r;
			p.Run(Slot(0), "wait 0.5", ClickAt(pPatch.m_pGameObject.transform.position), "wait 0.5");
			Assert.Equal(1, UI().m_pMapObject.m_pMapinfo.GetWorkerCount());
			// a bowman on a free stone costs 120; a second one on the taken stone is refused
			p.Run(Slot(3), "wait 0.5", Lane0, "wait 3.5", Slot(3), "wait 0.5", Lane0, "wait 0.5");
			Assert.Single(Objects(BaseObject.OBJECTTYPE.DEFENCE));
			// a pig warrior (120) leaves 10 beans, too few for a stone warrior (100)
			p.Run(Slot(2), "wait 0.5", Lane1, "wait 0.5", Slot(1), "wait 0.5", Lane2, "wait 0.5");
			Assert.Equal(10u, s.m_dwGainResource);
			Assert.Equal(2, Objects(BaseObject.OBJECTTYPE.CHARACTER).Count);
			// thunder on the stone of a dinosaur on the screen (fighting, or just set out for that
			// stone) hurts it, then the button cools down
			Monster pLead = null;
			for (int n = 0; n < 100 && pLead == null && UI().m_bStatus == 0; n++)
			{
				p.Run("wait 0.5");
				foreach (Monster pMob in Objects(BaseObject.OBJECTTYPE.MONSTER))
				{
					Stone pStone = pMob.m_pStone;
					if (pStone != null && pStone.m_vPos.x < 14f && !pMob.IsWildBoar() && (pMob.m_wAIStatus == BaseObject.AISTATUS_ATTACK ||
						pMob.m_wAIStatus == BaseObject.AISTATUS_MOVE && pMob.m_pGameObject.transform.position.x > pStone.m_vPos.x + 1.5f)) pLead = pMob;
				}
			}
			float fHp = pLead.m_BaseInfo.m_fHp;
			p.Run(Thunder, "wait 0.5", ClickAt(pLead.m_pStone.m_vPos), "wait 0.5");
			Assert.True(pLead.IsDie() || pLead.m_BaseInfo.m_fHp <= fHp - 50f);
			Assert.NotNull(GameObject.Find("ThunderShade"));
			p.Run(Thunder, "wait 0.5", "click 738 598", "wait 0.5", Lane1, "wait 0.5", Fire, "wait 0.5", Lane1, "wait 0.5");
			Assert.Equal(1, Count("play fx_0501", p.Log));
			Assert.DoesNotContain("play fx_0500", p.Log);	// fire opens after stage 11
			// the cancel magic takes the bowman off its stone
			Stone pBowmanStone = ((BaseObject)Objects(BaseObject.OBJECTTYPE.DEFENCE)[0]).m_pStone;
			p.Run(Cancel, "wait 0.5", Lane0, "wait 0.5");
			Assert.Empty(pBowmanStone.m_listPlayObject);
			Assert.Null(GameObject.Find("Bowman"));
			// cooled down, the thunder is cast again
			p.Run("wait 8");
			Assert.Null(GameObject.Find("ThunderShade"));
			p.Run(Thunder, "wait 0.5", Lane1, "wait 0.5");
			Assert.Equal(2, Count("play fx_0501", p.Log));
			// the worker's load comes home; the dinosaurs hit the units that fight them
			bool flagHit = false;
			for (int n = 0; n < 60 && (s.m_dwGainResource == 10 || !flagHit); n++)
			{
				p.Run("wait 1");
				foreach (BaseObject pUnit in Objects(BaseObject.OBJECTTYPE.DEFENCE)) flagHit |= pUnit.m_BaseInfo.m_fHp < pUnit.m_BaseInfo.m_fHpMax;
				foreach (BaseObject pUnit in Objects(BaseObject.OBJECTTYPE.CHARACTER)) flagHit |= pUnit.m_BaseInfo.m_fHp < pUnit.m_BaseInfo.m_fHpMax;
			}
			Assert.True(s.m_dwGainResource > 10);
			Assert.True(flagHit);
			Assert.Contains("play fx_1003", p.Log);		// the timeline's warning wave
			// a dinosaur that gets through takes a heart; the final wave comes
			for (int n = 0; n < 200 && (s.m_wHeart == 5 || !p.Log.Contains("play fx_1004")); n++) p.Run("wait 1");
			Assert.True(s.m_wHeart < 5);
			Assert.Contains("play fx_1004", p.Log);
		}
	}

	[Fact]
	public void ClearGivesStarsFromHeartsScoreAndBonusSavesThemAndNextLeadsToTheSynopsis()
	{
		using (GameRun p = Stage(10, "wait 10"))
		{
			Stage s = Played();
			Defend(p, 1);
			p.Run("wait 12");
			// two stars for four hearts left; the score (10 a dinosaur, 100 a star past the first)
			// and, on a map's last stage, 1000 bonus beans are added to the money and saved
			Assert.Equal(2, UI().m_bStatus);
			Assert.Equal(2, s.m_wStar);
			int nScore = s.m_TotalMobCount * 10 + 100;
			Assert.Equal(5000 + nScore + 1000, p.PrefInt("money"));
			Assert.Equal(2, p.PrefInt("stage10"));
			Assert.NotNull(GameObject.Find("Star2"));

			// Next shows the stage's new unit, then the next chapter's synopsis, then the world map
			p.Run(Next, "wait 3");
			Assert.Equal(4, UI().m_bStatus);
			Assert.NotNull(GameObject.Find("NextUnit/End"));
			p.Run(End, "wait 3");
			Assert.Contains("play fx_0401", p.Log);
			Assert.Equal(1, p.PrefInt("Scene1"));
			Assert.DoesNotContain("scene WorldMap", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
			p.Run("wait 5");
			Assert.Contains("scene WorldMap", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));

			// after a restart: the record, the money, the dinosaur and the new unit are in the profile
			using (GameRun q = p.Restart("WorldMap"))
			{
				MyObject pMe = SingleTon.MyChar;
				Assert.Equal(2, pMe.m_pStageMgr.GetStage(10).m_wRecordStar);
				Assert.Equal((uint)(5000 + nScore + 1000), pMe.m_dwMoney);
				Assert.NotNull(pMe.m_InventoryMgr.m_pDinoInventory.GetRefItem(1202));
				Assert.NotNull(pMe.m_InventoryMgr.m_pSackInventory.GetRefItem(1027));
			}
		}
	}

	[Fact]
	public void ClearScreenRetryAndWorldMapLeadThereAndStageSixtyEndsInTheEpilogue()
	{
		using (GameRun p = Stage(7, "wait 10"))
		{
			Defend(p, 0);
			p.Run("wait 8", Retry, "wait 3");
			Assert.Contains("scene Inventory", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
			p.Run(Start, "wait 10");
			Assert.Equal(7, Played().m_wRefID);
			Defend(p, 0);
			p.Run("wait 8", WorldMap, "wait 3");
			Assert.Contains("scene WorldMap", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
		}
		using (GameRun p = Stage(60, "wait 10"))
		{
			Defend(p, 0);
			p.Run("wait 12");
			Assert.Equal(5000 + Played().m_TotalMobCount * 10 + 200 + 10000, p.PrefInt("money"));
			p.Run(Next, "wait 3");
			Assert.Contains("scene Epilogue", p.Log);
		}
	}

	[Fact]
	public void AllHeartsLostShowsTheLoseScreenWhoseRetryAndWorldMapWork()
	{
		using (GameRun p = Stage(7, "wait 10"))
		{
			for (int n = 0; n < 200 && UI().m_bStatus == 0; n++) p.Run("wait 1");
			p.Run("wait 3");
			Assert.Equal(3, UI().m_bStatus);
			Assert.Equal(0, Played().m_wHeart);
			Assert.NotNull(GameObject.Find("Main Camera/ResultContainer/Retry"));
			Assert.Equal(5000, p.PrefInt("money"));
			Assert.Equal(0, p.PrefInt("stage7"));
			p.Run(LoseRetry, "wait 3");
			Assert.Contains("scene Inventory", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
			p.Run(Start, "wait 10");
			Assert.Equal(7, Played().m_wRefID);
			for (int n = 0; n < 200 && UI().m_bStatus == 0; n++) p.Run("wait 1");
			p.Run("wait 3", WorldMap, "wait 3");
			Assert.Contains("scene WorldMap", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
		}
	}

	[Fact]
	public void PauseMenuStopsThePlayItsButtonsWorkAndEscapeQuits()
	{
		using (GameRun p = Stage(7, "wait 20"))
		{
			// the menu button pauses: the dinosaurs stand still under the popup
			p.Run(Menu, "wait 1");
			Assert.Equal(1, UI().m_bStatus);
			Assert.Equal(0f, Time.timeScale);
			Monster pMob = (Monster)Objects(BaseObject.OBJECTTYPE.MONSTER)[0];
			Vector3 vPos = pMob.m_pGameObject.transform.position;
			p.Run("wait 3");
			Assert.Equal(vPos, pMob.m_pGameObject.transform.position);
			// music and effects off, saved
			p.Run(Bgm, "wait 0.5");
			Assert.Equal(0, p.PrefInt("BGMSound"));
			p.Run(Fx, "wait 0.5");
			Assert.Equal(0, p.PrefInt("FXSound"));
			p.Run(Close, "wait 2");
			Assert.Equal(0, UI().m_bStatus);
			Assert.NotEqual(vPos, pMob.m_pGameObject.transform.position);
			// restart leads to the inventory
			p.Run(Menu, "wait 1", Restart, "wait 3");
			Assert.Contains("scene Inventory", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
			// the popup's world map button
			p.Run(Start, "wait 10", Menu, "wait 1", PopupWorldMap, "wait 3");
			Assert.Contains("scene WorldMap", p.Log.Substring(p.Log.LastIndexOf("scene PlayGame")));
		}
		using (GameRun p = Stage(7, "wait 20"))
		{
			// leaving by the popup gives the player's music back
			p.Run(Menu, "wait 1", PopupWorldMap, "wait 3");
			Assert.Contains("play bgm_menu", p.Log.Substring(p.Log.LastIndexOf("scene WorldMap")));
		}
		using (GameRun p = Stage(7, "wait 20"))
		{
			// Escape opens the quit popup and pauses, Escape again closes it; its Yes quits
			p.Run("key Escape", "wait 0.5");
			Assert.NotNull(GameObject.Find("Main Camera/Popup"));
			Assert.Equal(0f, Time.timeScale);
			p.Run("key Escape", "wait 0.5");
			Assert.Null(GameObject.Find("Main Camera/Popup"));
			Assert.Equal(1f, Time.timeScale);
			p.Run("key Escape", "wait 0.5", Yes, "wait 0.5");
			Assert.Contains("quit", p.Log);
		}
	}

	[Fact]
	public void CannibalEatingADinosaurPlaysItsLoopedSoundOnItself()
	{
		using (GameRun p = Stage(7, "wait 10", Slot(4), "wait 0.5", Lane0))
		{
			for (int n = 0; n < 120 && Count("play fx_0362", p.Log) < 2; n++) p.Run("wait 1");
			// the eating sound once, and the looped one made on the cannibal's object
			Assert.Equal(2, Count("play fx_0362", p.Log));
			Assert.DoesNotContain("Exception", p.Err.ToString());
		}
	}

	// a stunned bowman kicked out (the rare tyranno's head attack, then the king
	// tyranno's kick) ends its stun in flight, without an exception, and is removed
	[Fact]
	public void StunnedDefenceKickedOutEndsItsStunAndIsRemoved()
	{
		using (GameRun p = Stage(7, "wait 10", Slot(3), "wait 0.5", Lane0, "wait 0.5"))
		{
			Defence pBowman = (Defence)Objects(BaseObject.OBJECTTYPE.DEFENCE)[0];
			pBowman.OnHittedBuffInfo(BuffInfo.HITTED, 5f, 0.2f);
			p.Run("wait 3");
			pBowman.OnKickOut(1);
			p.Run("wait 6");
			Assert.DoesNotContain("Exception", p.Err.ToString());
			Assert.False(pBowman.m_flagStunAttacked);
			Assert.Empty(Objects(BaseObject.OBJECTTYPE.DEFENCE));
		}
	}

	// the cancel magic takes the unit off the map, so the Ptera King kicks the next one
	[Fact]
	public void CancelledUnitLeavesTheMapAndTheNextOneIsKickedOut()
	{
		using (GameRun p = Stage(7, "wait 10", Slot(3), "wait 0.5", Lane0, "wait 0.5", Cancel, "wait 0.5", Lane0, "wait 5"))
		{
			Assert.Empty(Objects(BaseObject.OBJECTTYPE.DEFENCE));
			p.Run(Slot(3), "wait 0.5", Lane1, "wait 0.5");
			Defence pBowman = (Defence)Objects(BaseObject.OBJECTTYPE.DEFENCE)[0];
			UI().m_pMapObject.KickOutChar();
			Assert.True(pBowman.m_flagCickOut);
		}
	}

	// with four defences bound by the Bind Circle, the Ptera King's landing kicks none
	// and returns
	[Fact]
	public void PteraKingLandingReturnsWhenNoDefenceCanBeKicked()
	{
		using (GameRun p = new GameRun("WorldMap", "topStage", 31, "Scene0", 1, "Tutorial3", 1, "Tutorial4", 1,
			"item1", "1045|1|1|", "item2", "1045|1|1|", "item3", "1045|1|1|", "item4", "1045|1|1|",
			"item5", "1064|1|1|", "item6", "1064|1|1|", "item7", "1064|1|1|", "item8", "1064|1|1|", "createid", 9,
			"inven1", "0/1|1/2|2/3|3/4|4/5|5/6|6/7|7/8", "inven2", "0/1|1/2|2/3|3/4|4/5|5/6|6/7|7/8"))
		{
			p.Run("wait 2", "click 550 488", "wait 1", "click 164 336", "wait 3", Start, "wait 10");
			Played().m_dwGainResource = 1000;	// the beans for four bowmen and four circles at once
			ArrayList listStone = new ArrayList();
			foreach (Stone pStone in UI().m_pMapObject.m_pMapinfo.m_pStoneLineMgr.GetStoneList())
			{
				if (listStone.Count < 4 && pStone.m_vPos.x < 10f && pStone.m_listPlayObject.Count == 0 && pStone.GetObstacleMonsterObject() == null)
					listStone.Add(pStone);
			}
			for (int i = 0; i < 4; i++)
			{
				Vector3 vStone = ((Stone)listStone[i]).m_vPos;
				p.Run(Slot(i), "wait 0.5", ClickAt(vStone), "wait 0.5", Slot(4 + i), "wait 0.5", ClickAt(vStone), "wait 0.5");
			}
			ArrayList listDefence = Objects(BaseObject.OBJECTTYPE.DEFENCE);
			Assert.Equal(4, listDefence.Count);
			foreach (Defence pDefence in listDefence) Assert.False(pDefence.IsPteraKingAttack());
			System.Threading.Thread pLanding = new System.Threading.Thread(UI().m_pMapObject.KickOutChar) { IsBackground = true };
			pLanding.Start();
			Assert.True(pLanding.Join(5000));
		}
	}

	// a bowman's arrow waits out its start delay (0.5 s) at the bow, then flies
	[Fact]
	public void BowmanArrowWaitsOutItsStartDelayThenFlies()
	{
		using (GameRun p = Stage(7, "wait 10", Slot(3), "wait 0.5", Lane0))
		{
			GameObject pArrow = null;
			for (int n = 0; n < 300 && pArrow == null; n++)
			{
				p.Run("wait 0.1");
				pArrow = GameObject.Find("Bullet(Clone)");
			}
			float x = pArrow.transform.position.x;
			p.Run("wait 0.3");
			Assert.Equal(x, pArrow.transform.position.x, 3);
			p.Run("wait 0.5");
			Assert.True(pArrow.transform.position.x > x + 1f);
		}
	}
}
