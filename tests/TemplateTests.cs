using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's data through its templates: a stage's timeline, its reward and its map.
public class TemplateTests
{
	[Fact]
	public void AStageSendsItsTimelineAndEnds()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = UnitStatsTests.Play(p, 2, 12);
			Stage pStage = pMain.m_pMapObject.m_pStage;
			StageTemplate pTemplate = pStage.m_pStageTemplate;
			Assert.NotNull(GameObject.Find("Map02"));
			int nStump = UnitStatsTests.Units(pMain, BaseObject.OBJECTTYPE.MONSTER).Count;
			Assert.Equal(pTemplate.m_bStumpCount, nStump);

			// the dinosaurs of the stage's rows in the data (not its alerts, nor the boar that is not counted)
			int nMob = 0;
			foreach (Hashtable hash in (ArrayList)MiniJSON.JsonDecode(((TextAsset)Resources.Load("Data/Stage")).text))
				if (System.Convert.ToInt32(hash["m_wRefID"]) == 12)
					foreach (ArrayList row in (ArrayList)hash["m_listMobCount"])
						if (System.Convert.ToInt32(row[1]) != 0 && System.Convert.ToInt32(row[1]) != 121)
							nMob += System.Convert.ToInt32(row[2]);
			Assert.True(nMob > 0);

			// nobody defends: every dinosaur sent walks to the basket
			HashSet<BaseObject> setSent = new HashSet<BaseObject>();
			for (int i = 0; i < 6000 && pMain.m_bStatus != (byte)PlayGameMain.STATUS_MAIN.GAMEOVER; i++)
			{
				p.Game.Frame();
				foreach (Monster pMob in UnitStatsTests.Units(pMain, BaseObject.OBJECTTYPE.MONSTER))
					if (pMob.IsObstacleMonster() == false)
						setSent.Add(pMob);
			}
			Assert.Equal(nMob, setSent.Count);
			Assert.Equal(nMob, pStage.m_TotalMobCount);
			Assert.Contains("play fx_1003", p.Log);		// the warning wave
			Assert.Contains("play fx_1004", p.Log);		// the final wave
			// the spawning stopped at the play time, and the lost hearts ended the stage
			Assert.False(pStage.m_flagMobCreate);
			Assert.True(pStage.m_fCurTime > pTemplate.m_wPlayTime);
			Assert.Equal((byte)PlayGameMain.STATUS_MAIN.GAMEOVER, pMain.m_bStatus);
			Assert.Equal(0, pStage.m_wHeart);
		}
	}

	[Fact]
	public void ClearingTheLastStageOfAMapGivesItsRewardAndOpensTheNextMap()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = UnitStatsTests.Play(p, 1, 10);
			StageTemplate pTemplate = pMain.m_pMapObject.m_pStage.m_pStageTemplate;
			Assert.True(pTemplate.m_flagLastStage);

			// each dinosaur falls to the blow a defender deals
			for (int i = 0; i < 6000 && pMain.m_bStatus != (byte)PlayGameMain.STATUS_MAIN.GAMEOVER; i++)
			{
				p.Game.Frame();
				foreach (Monster pMob in UnitStatsTests.Units(pMain, BaseObject.OBJECTTYPE.MONSTER))
					if (pMob.IsObstacleMonster() == false && pMob.OnDamage(pMob.m_BaseInfo.m_fHp))
						pMob.OnDie();
			}
			p.Run("wait 10");

			// the reward: a dinosaur (1200 and up) for the almanac, an item (1000 to 1199) for the sack
			InventoryMgr pInventory = SingleTon.MyChar.m_InventoryMgr;
			Assert.NotNull(pInventory.m_pDinoInventory.GetRefItem(pTemplate.m_MobRefID));
			Assert.Null(pInventory.m_pSackInventory.GetRefItem(pTemplate.m_MobRefID));
			Assert.NotNull(pInventory.m_pSackInventory.GetRefItem(pTemplate.m_NoticeRefID));
			Assert.Null(pInventory.m_pDinoInventory.GetRefItem(pTemplate.m_NoticeRefID));
			// the next stage is the first of the next map
			Assert.Equal(11, SingleTon.MyChar.m_wCurStageID);
			Assert.Equal(2, SingleTon.MyChar.m_wCurMapID);

			// Next (the new unit), then End: the next map's story, then the world map
			p.Run("click 640 90", "wait 3", "click 600 90", "wait 8");
			Assert.Contains("play fx_0401", p.Log);
			Assert.Contains("scene WorldMap", p.Log);
			Assert.Equal(1, p.PrefInt("Scene1"));
		}
	}

	[Fact]
	public void EveryMapEndsOnItsLastStage()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			MyObject pMy = SingleTon.MyChar;
			pMy.OnChoiceStage(1, 1);
			int nMap = 0;
			for (ushort w = 1; w <= 60; w++)
			{
				StageTemplate pTemplate = GlobalData.GetStageTemplate(w, 1);
				Assert.Equal(pTemplate.m_wMapID, pMy.m_wCurMapID);
				pMy.OnNextStage();
				Assert.Equal(pTemplate.m_flagLastStage, pMy.m_wCurMapID != pTemplate.m_wMapID);
				if (pTemplate.m_flagLastStage)
					nMap++;
			}
			// after the last stage of the last map there is none
			Assert.Equal(6, nMap);
			Assert.Equal(0, pMy.m_wCurMapID);
		}
	}
}
