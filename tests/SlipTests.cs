using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Saved difficulty, a stage's second-0 rows, a worker's walk, the epilogue's pictures, obstacles and the cancel
// magic, each run through the screens.
public class SlipTests
{
	static MapObject Map() { return GameObject.Find("Main Camera").GetComponent<MapObject>(); }

	// a click where the object is on the screen
	static string Click(GameObject pGameObject)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(pGameObject.transform.position);
		return "click " + (int)v.x + " " + (int)v.y;
	}

	// a click on the slot of that item in the play scene's slot bar
	static string Slot(ushort wRefID)
	{
		foreach (SlotItem pSlot in Map().GetComponent<PlayGameUI>().m_pSlotItemMgr.m_listSlotItem)
			if (pSlot.m_pItem != null && pSlot.m_pItem.m_pItemTemplate.m_wRefID == wRefID)
				return Click(pSlot.m_pGameObject);
		return null;
	}

	[Fact]
	public void SavedDifficultyIsReadBackAfterRestart()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 1");
			SingleTon.MyChar.OnChangeDifficulty(true);
			using (GameRun q = p.Restart("GameTitle"))
			{
				q.Run("wait 1");
				Assert.True(SingleTon.MyChar.m_flagDifficulty);
				Assert.True(GameConfig.IsEasyMode());
			}
			GameConfig.SetEasyMode(false);
		}
	}

	[Fact]
	public void StageSendsItsSecondZeroRows()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			SingleTon.MyChar.OnChoiceStage(2, 11);
			StageTemplate pTemplate = GlobalData.GetStageTemplate(11, 1);
			StageMobTemplate pTimeline = pTemplate.m_pStageMobTemplate;
			// no stage of the data starts at second 0: the "go" alert and a wave of two there
			pTemplate.m_pStageMobTemplate = new StageMobTemplate(new ArrayList { new ArrayList { 0, 0, 2, 0 }, new ArrayList { 0, 100, 2, 0 } });
			try
			{
				p.Run("wait 3");
				Assert.True(Map().m_pStage.m_flagAlert);
				Assert.Equal(2, Map().m_pStage.m_TotalMobCount);
			}
			finally
			{
				pTemplate.m_pStageMobTemplate = pTimeline;
			}
		}
	}

	[Fact]
	public void TappedWorkerWalksToTappedMushroom()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			SingleTon.MyChar.AddNewItem(1000);		// the worker, as the first stage's clear gives it
			SingleTon.MyChar.OnChoiceStage(1, 4);
			p.Run("wait 9");
			ArrayList listResource = Map().m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject(4);
			p.Run(Slot(1000), "wait 0.5", Click(((BaseObject)listResource[0]).m_pGameObject));
			for (int i = 0; i < 40 && (listResource = Map().m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject(4)).Count < 2; i++)
				p.Run("wait 0.5");		// till a second mushroom grows
			Character pWorker = (Character)Map().m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject(1)[0];
			GameObject pMushroom = ((BaseObject)listResource[1]).m_pGameObject;
			p.Run(Click(pWorker.m_pGameObject), "wait 0.5", Click(pMushroom), "wait 0.5");
			Assert.Same(pMushroom, pWorker.m_pResourceObject);
		}
	}

	[Fact]
	public void EpilogueShowsItsSeventhPicture()
	{
		using (GameRun p = new GameRun("Epilogue"))
		{
			// the atlas painted by column, so that each cut tells where it was taken
			Texture2D pAtlas = (Texture2D)Resources.Load("UI/Scene/Epilogue", typeof(Texture2D));
			Color[] c = new Color[64 * 64];
			for (int i = 0; i < c.Length; i++) c[i] = new Color(i % 64, 0f, 0f, 1f);
			pAtlas.SetPixels(c);
			p.Run("wait 9");
			Texture2D pTexture = (Texture2D)GameObject.Find("FX-Container/FX-6").renderer.materials[0].mainTexture;
			Assert.Equal(48f, pTexture.GetPixels(0, 0, 1, 1)[0].r);		// epilogue_07's column
		}
	}

	[Fact]
	public void ObstaclesTakeBothKindsAndTheLastStone()
	{
		HashSet<ushort> setKind = new HashSet<ushort>();
		bool flagLastStone = false;
		for (int nSeed = 1; nSeed <= 20; nSeed++)
		{
			using (GameRun p = new GameRun("PlayGame"))
			{
				Engine.SetRandomSeed(nSeed);
				SingleTon.MyChar.OnChoiceStage(3, 30);		// two stumps and three rocks
				p.Run("wait 0.1");
				ArrayList listStone = Map().m_pMapinfo.GetListObstacleSpawnStone();
				foreach (Stone pStone in listStone)
				{
					Monster pMonster = (Monster)pStone.GetObstacleMonsterObject();
					if (pMonster != null) setKind.Add(pMonster.m_pTemplate.m_wRefID);
				}
				flagLastStone |= ((Stone)listStone[listStone.Count - 1]).GetObstacleMonsterObject() != null;
			}
		}
		Assert.Contains((ushort)129, setKind);
		Assert.Contains((ushort)124, setKind);
		Assert.True(flagLastStone);
	}

	[Fact]
	public void CancelMagicClearsTileOfTwoUnits()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			SingleTon.MyChar.OnChoiceStage(1, 4);
			p.Run("wait 9");
			ArrayList listStone = ((StoneLine)Map().m_pMapinfo.m_pStoneLineMgr.GetStoneLineList()[0]).GetStoneList();
			Stone pStone = (Stone)listStone[1];
			// a bowman on the tile, then a pig warrior that walks from the line's start onto it
			p.Run(Slot(1045), "wait 0.5", Click(pStone.m_pGameObject), "wait 0.5");
			p.Run(Slot(1006), "wait 0.5", Click(((Stone)listStone[3]).m_pGameObject), "wait 6");
			Assert.Equal(2, pStone.m_listPlayObject.Count);
			p.Run("click 650 600", "wait 0.5", Click(pStone.m_pGameObject), "wait 0.5");	// the cancel magic, then the tile
			Assert.Empty(pStone.m_listPlayObject);
		}
	}
}
