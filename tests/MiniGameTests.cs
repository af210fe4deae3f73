using System.Collections;
using UnityEngine;
using Xunit;

// The first stage's tutorial and the mini-game stages, from the world map.
public class MiniGameTests
{
	const string CloseTip = "click 737 413";		// TutorialFirstStage m_RectCloseTip (705, 381, 64, 64)
	const string FirstSlot = "click 67 600";		// TutorialFirstStage m_RectSelectSlot (15, 564, 105, 80)
	const string TutorialStone = "click 540 265";	// TutorialFirstStage m_RectSelectStone (500, 240, 80, 50)
	const string Return = "click 652 598";			// TutorialFirstStage m_RectSelectReturn (620, 566, 64, 64)

	static PlayGameUI UI()
	{
		return GameObject.Find("Main Camera").GetComponent<PlayGameUI>();
	}

	static Stage PlayedStage()
	{
		return UI().m_pMapObject.m_pStage;
	}

	// the fifth stage of a map, its button on the world map at (nMapX, 488)
	static GameRun MiniGame(int nMapX, int nStage)
	{
		GameRun p = new GameRun("WorldMap", "Scene0", 1, "topStage", nStage - 1, "stage" + (nStage - 1), 1, "money", 5000);
		p.Run("wait 2", "click " + nMapX + " 488", "wait 2", "click 804 336", "wait 10");
		Assert.Equal(nStage, PlayedStage().m_wRefID);
		Assert.True(PlayedStage().m_flagMiniGame);
		Assert.Equal(0, UI().m_bStatus);
		return p;
	}

	static void ClickWorld(GameRun p, Vector3 vWorld)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(vWorld);
		p.Game.Click(v.x, v.y);
	}

	static ArrayList PlayObjects(BaseObject.OBJECTTYPE eType)
	{
		return UI().m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)eType);
	}

	// the live dinosaur on the lanes nearest the houses, whose next stone is free
	static Monster Leading()
	{
		Monster pLead = null;
		foreach (Monster pMob in PlayObjects(BaseObject.OBJECTTYPE.MONSTER))
		{
			Stone pStone = pMob.m_pStone;
			if (pStone == null || pStone == pStone.m_pStoneLine.m_pMobSpawnStone || pStone.m_pFrontStone == null || pStone.m_pFrontStone.m_listPlayObject.Count > 0)
				continue;
			if (pLead == null || pStone.m_bStoneNumber % 10 < pLead.m_pStone.m_bStoneNumber % 10)
				pLead = pMob;
		}
		return pLead;
	}

	// the mini-game's one slot item, put on a stone
	static void PlaceItem(GameRun p, Stone pStone)
	{
		p.Run("click 67 594", "wait 0.5");
		ClickWorld(p, pStone.m_pGameObject.transform.position);
	}

	[Fact]
	public void FirstStageTutorialGuidesEachStepAndHandsBackToTheStart()
	{
		using (GameRun p = new GameRun("WorldMap", "Scene0", 1))
		{
			p.Run("wait 2", "click 164 336", "wait 5");
			Assert.NotNull(GameObject.Find("Main Camera").GetComponent<TutorialFirstStage>());
			Assert.Equal(5, UI().m_bStatus);
			Stone pStone = UI().m_pMapObject.m_pMapinfo.GetStone(Camera.main.ScreenToWorldPoint(new Vector3(540, 265, 0)));
			float fLimit = SizeControl.WorldPoint(new Vector3(1056f, 0f, 0f)).x;
			Assert.NotNull(pStone);

			// the opening tip, then the slot and the stone the finger points at: the unit stands there
			p.Run("wait 2.5", CloseTip, "wait 1", FirstSlot, "wait 1", TutorialStone, "wait 1");
			Assert.NotNull(pStone.GetNotMonsterObject());
			Assert.Equal(PlayedStage().m_pStageTemplate.m_wHeart, PlayedStage().m_wHeart);

			// the removal tip, then the return magic and the same stone: the unit is gone
			p.Run("wait 3", CloseTip, "wait 1", Return, "wait 1", TutorialStone, "wait 1");
			Assert.Null(pStone.GetNotMonsterObject());
			Assert.False(PlayedStage().m_flagStart);

			// the heart tip, the camera pan to the dinosaurs' side, then Ready and Start
			p.Run("wait 4.5", CloseTip, "wait 15");
			Assert.Equal(fLimit, Camera.main.transform.position.x, 1);
			Assert.Equal(0, UI().m_bStatus);
			Assert.True(PlayedStage().m_flagStart);
		}
	}

	// stage 2's tutorial: a tap on the top edge of the hinted slot, above the slot column's rows,
	// selects nothing and waits; then the worker slot and the mushrooms, and play starts
	[Fact]
	public void SecondStageTutorialWaitsForATapThatSelectsTheWorker()
	{
		using (GameRun p = new GameRun("WorldMap", "topStage", 2, "Scene0", 1, "Tutorial3", 1, "Tutorial4", 1))
		{
			p.Run("wait 2", "click 324 336", "wait 3", "click 840 65", "wait 7.5", CloseTip, "wait 1", "click 67 641", "wait 1");
			Assert.DoesNotContain("Exception", p.Err.ToString());
			p.Run(FirstSlot, "wait 1");
			Assert.NotNull(UI().m_pSlotItemMgr.m_pSelectSlotItem);
			p.Run("click 320 150", "wait 16");
			Assert.Equal(0, UI().m_bStatus);
		}
	}

	[Fact]
	public void WildBoarHuntEndsWhenTheTimerRunsOutWithTheKickBonus()
	{
		using (GameRun p = MiniGame(100, 5))
		{
			// the boars run in from the right: the first one well on the screen
			Monster pBoar = null;
			for (int i = 0; i < 20 && pBoar == null; i++)
			{
				p.Run("wait 0.25");
				foreach (Monster pMob in PlayObjects(BaseObject.OBJECTTYPE.MONSTER))
				{
					if (pMob.IsWildBoar() && Camera.main.WorldToScreenPoint(pMob.m_pObjectTransform.position).x < 880)
						pBoar = pMob;
				}
			}
			Assert.NotNull(pBoar);
			ClickWorld(p, pBoar.m_pObjectTransform.position + pBoar.m_vCenterOffset);
			p.Run("wait 0.5");
			Assert.True(pBoar.m_flagCickOut);
			Assert.Equal(GameConfig.GetBonusScoreWildboar(), PlayedStage().m_dwGainResource);

			p.Run("wait 50");
			Assert.NotNull(GameObject.Find("TimerOver"));
			Assert.Equal(2, UI().m_bStatus);
			Assert.Equal(5000 + (int)GameConfig.GetBonusScoreWildboar(), p.PrefInt("money"));
			Assert.Equal(5, p.PrefInt("topStage"));
		}
	}

	[Fact]
	public void IceBreakTapsCrackThenBreakAFrozenTreeForTheBonus()
	{
		using (GameRun p = MiniGame(550, 35))
		{
			p.Run("wait 5");
			Stone pIced = null;
			foreach (Defence pTree in PlayObjects(BaseObject.OBJECTTYPE.DEFENCE))
			{
				if (pTree.m_pStone.GetIcedObject() == pTree)
					pIced = pTree.m_pStone;
			}
			Assert.NotNull(pIced);
			Vector3 v = Camera.main.WorldToScreenPoint(pIced.m_pGameObject.transform.position);
			for (int i = 1; i < GameConfig.GetIceBreakTouchCount(); i++)
			{
				p.Game.Click(v.x + (i % 2) * 2, v.y);
				p.Run("wait 0.4");
			}
			Assert.NotNull(pIced.GetIcedObject());
			Assert.Equal(0u, PlayedStage().m_dwGainResource);
			p.Game.Click(v.x + 2, v.y + 2);
			p.Run("wait 0.4");
			Assert.Null(pIced.GetIcedObject());
			Assert.Equal(GameConfig.GetBonusScoreIcebreak(), PlayedStage().m_dwGainResource);
		}
	}

	[Fact]
	public void ToadstoolTappedDiesForTheBonus()
	{
		using (GameRun p = MiniGame(850, 55))
		{
			Defence pToadstool = null;
			foreach (Defence pDefence in PlayObjects(BaseObject.OBJECTTYPE.DEFENCE))
			{
				if (pDefence.m_dwID == 312 && !pDefence.IsDie())
					pToadstool = pDefence;
			}
			Assert.NotNull(pToadstool);
			ClickWorld(p, pToadstool.m_pObjectTransform.position + pToadstool.m_vCenterOffset);
			p.Run("wait 0.5");
			Assert.True(pToadstool.IsDie());
			Assert.Equal(GameConfig.GetBonusScoreMushroom(), PlayedStage().m_dwGainResource);
		}
	}

	[Fact]
	public void ClamTrapsThrowTheDinosaursOutAndTheHeartsLeftMakeTheScore()
	{
		using (GameRun p = MiniGame(250, 15))
		{
			// a free clam on each line, in front of the dinosaurs' way
			foreach (StoneLine pLine in UI().m_pMapObject.m_pMapinfo.m_pStoneLineMgr.GetStoneLineList())
			{
				PlaceItem(p, pLine.GetStone((byte)(pLine.m_bLineNumber * 10 + 7)));
				p.Run("wait 6.5");
			}
			p.Run("wait 45");
			Assert.Equal(2, UI().m_bStatus);
			Assert.True(PlayedStage().m_wHeart > 0);
			Assert.Equal(5000 + PlayedStage().m_wHeart * 200, p.PrefInt("money"));
		}
	}

	[Fact]
	public void EggPopperBurnsTheDinosaurComingOnIt()
	{
		using (GameRun p = MiniGame(400, 25))
		{
			p.Run("wait 6");
			Monster pMob = Leading();
			Assert.NotNull(pMob);
			PlaceItem(p, pMob.m_pStone.m_pFrontStone);
			p.Run("wait 6");
			Assert.False(PlayObjects(BaseObject.OBJECTTYPE.MONSTER).Contains(pMob));
			Assert.Equal(5, PlayedStage().m_wHeart);
		}
	}

	[Fact]
	public void SkyCannibalEatsTheDinosaurFlyingOverIt()
	{
		using (GameRun p = MiniGame(700, 45))
		{
			p.Run("wait 6");
			Monster pMob = Leading();
			Assert.NotNull(pMob);
			Assert.True(pMob.IsCanFlyObject());
			PlaceItem(p, pMob.m_pStone.m_pFrontStone.m_pFrontStone);
			p.Run("wait 6");
			Assert.False(PlayObjects(BaseObject.OBJECTTYPE.MONSTER).Contains(pMob));
			Assert.Equal(5, PlayedStage().m_wHeart);
		}
	}

	// the tutorials' ends

	// the play tutorial, put on a started stage 4 (map 1, stage 4, Start) and stepped to its last
	// line: it hands back once, so its Ready sign plays once and goes
	[Fact]
	public void PlayGameTutorialHandsBackOnceAtItsLastLine()
	{
		using (GameRun p = new GameRun("WorldMap", "topStage", 4, "Tutorial3", 1, "Tutorial4", 1))
		{
			p.Run("wait 2", "click 100 488", "wait 1", "click 644 336", "wait 3", "click 840 65", "wait 15");
			Assert.Null(GameObject.Find("Ready"));
			TutorialPlayGame pTutorial = UI().gameObject.AddComponent<TutorialPlayGame>();
			pTutorial.m_pPlayGameUI = UI();
			p.Run("wait 0.1");
			for (int i = 0; i < 24; i++) pTutorial.OnNextString();
			Assert.NotNull(GameObject.Find("Ready"));
			p.Run("wait 8");
			Assert.Null(GameObject.Find("Ready"));
			Assert.Equal(0, UI().m_bStatus);
		}
	}
}
