using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Unit stats, buffs and the die status in a running stage.
public class UnitStatsTests
{
	// the stage the player picked on the world map, run until it plays
	internal static PlayGameMain Play(GameRun p, ushort wMapID, ushort wStageID)
	{
		SingleTon.MyChar.OnChoiceStage(wMapID, wStageID);
		PlayGameMain pMain = null;
		for (int i = 0; i < 500 && (pMain == null || pMain.m_pPlayGameUI == null || pMain.m_pPlayGameUI.m_bStatus != (byte)PlayGameUI.STATUS_UI.PLAY); i++)
		{
			p.Game.Frame();
			pMain = GameObject.Find("Main Camera").GetComponent<PlayGameMain>();
		}
		return pMain;
	}

	internal static ArrayList Units(PlayGameMain pMain, BaseObject.OBJECTTYPE eType)
	{
		return pMain.m_pMapObject.m_pMapinfo.m_pPlayObjectMgr.GetListPlayObject((byte)eType);
	}

	static Monster FirstDinosaur(GameRun p, PlayGameMain pMain)
	{
		for (int i = 0; i < 500 && Units(pMain, BaseObject.OBJECTTYPE.MONSTER).Count == 0; i++)
			p.Game.Frame();
		return (Monster)Units(pMain, BaseObject.OBJECTTYPE.MONSTER)[0];
	}

	// the player's build: a click on the slot, then one on the stone
	static BaseObject Build(GameRun p, PlayGameMain pMain, int nSlot, Stone pStone, BaseObject.OBJECTTYPE eType)
	{
		Vector3 vSlot = Camera.main.WorldToScreenPoint(GameObject.Find("Main Camera/SlotContainer/slot_" + nSlot).transform.position);
		Vector3 vStone = Camera.main.WorldToScreenPoint(pStone.m_vPos);
		p.Run("click " + (int)vSlot.x + " " + (int)vSlot.y, "wait 0.5", "click " + (int)vStone.x + " " + (int)vStone.y, "wait 0.5");
		ArrayList list = Units(pMain, eType);
		return (BaseObject)list[list.Count - 1];
	}

	[Fact]
	public void AFighterHitsADinosaurToDeath()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = Play(p, 1, 4);
			Monster pRaptor = FirstDinosaur(p, pMain);
			// stage 4's slot 0: the pig warrior, sent down the raptor's line
			Character pPig = (Character)Build(p, pMain, 0, pRaptor.m_pStone.m_pStoneLine.GetStone(3), BaseObject.OBJECTTYPE.CHARACTER);

			List<float> listHp = new List<float> { pRaptor.m_BaseInfo.m_fHp };
			for (int i = 0; i < 5000 && pRaptor.IsDie() == false; i++)
			{
				p.Game.Frame();
				if (pRaptor.m_BaseInfo.m_fHp != listHp[listHp.Count - 1])
					listHp.Add(pRaptor.m_BaseInfo.m_fHp);
			}

			// each blow takes the pig's attack power; the one that empties the hp kills
			List<float> listExpect = new List<float>();
			for (float f = pRaptor.m_BaseInfo.m_fHpMax; f > 0; f -= pPig.m_BaseInfo.m_fAP)
				listExpect.Add(f);
			listExpect.Add(0);
			Assert.Equal(listExpect, listHp);
			Assert.True(pRaptor.IsDie());
			Assert.Equal(0f, pRaptor.m_BaseInfo.m_fHpRatio);
			// and the raptor bit back with its own
			float fLost = pPig.m_BaseInfo.m_fHpMax - pPig.m_BaseInfo.m_fHp;
			Assert.True(fLost > 0 && fLost % pRaptor.m_BaseInfo.m_fAP == 0);
			Assert.False(pPig.IsDie());
		}
	}

	[Fact]
	public void EveryKindOfUnitDiesWithTheOneDieStatus()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = Play(p, 1, 4);
			Monster pRaptor = FirstDinosaur(p, pMain);
			StoneLine pLine = pRaptor.m_pStone.m_pStoneLine;
			Defence pBowman = (Defence)Build(p, pMain, 1, pLine.GetStone(1), BaseObject.OBJECTTYPE.DEFENCE);
			Character pPig = (Character)Build(p, pMain, 0, pLine.GetStone(3), BaseObject.OBJECTTYPE.CHARACTER);

			// each class's own death (as their killers call it) sets the status that IsDie reads
			pPig.OnDie();
			pBowman.OnDie();
			pRaptor.OnDie();
			foreach (BaseObject pUnit in new BaseObject[] { pPig, pBowman, pRaptor })
			{
				Assert.True(pUnit.IsDie());
				Assert.False(pUnit.m_BaseInfo.IsDie());
			}

			// and each one's AI takes it as death: the unit leaves the map
			p.Run("wait 3");
			Assert.True(pPig.m_pGameObject == null);
			Assert.True(pBowman.m_pGameObject == null);
			Assert.True(pRaptor.m_pGameObject == null);
		}
	}

	[Fact]
	public void ASlowedAndPoisonedDinosaurGetsItsSpeedAndBiteBack()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = Play(p, 1, 4);
			Monster pRaptor = FirstDinosaur(p, pMain);
			float fSpeed = pRaptor.m_BaseInfo.m_fMoveSpeed;
			float fAP = pRaptor.m_BaseInfo.m_fAP;

			// a glue tree's shot (MissileObject) and a bite of the poison mushroom (Defence)
			pRaptor.OnHittedBuffInfo(BuffInfo.SPEEDDOWN, 10f, 0.2f);
			pRaptor.OnEatPosion(10f, 0.1f);
			Assert.Equal(fSpeed * 0.8f, pRaptor.m_BaseInfo.m_fMoveSpeed, 4);
			Assert.Equal(fAP * 0.9f, pRaptor.m_BaseInfo.m_fAP, 4);

			p.Run("wait 9.8");
			Assert.Equal(fSpeed * 0.8f, pRaptor.m_BaseInfo.m_fMoveSpeed, 4);
			p.Run("wait 0.4");
			Assert.Equal(fSpeed, pRaptor.m_BaseInfo.m_fMoveSpeed);
			Assert.Equal(fAP, pRaptor.m_BaseInfo.m_fAP);
			Assert.Empty(pRaptor.m_pBuffInfoMgr.GetList());
		}
	}

	[Fact]
	public void StunnedUnitsStandUntilTheStunEnds()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			PlayGameMain pMain = Play(p, 1, 4);
			StoneLine pLine = pMain.m_pMapObject.m_pMapinfo.m_pStoneLineMgr.GetStoneLine(0);
			Defence pBowman = (Defence)Build(p, pMain, 1, pLine.GetStone(1), BaseObject.OBJECTTYPE.DEFENCE);
			Character pPig = (Character)Build(p, pMain, 0, pLine.GetStone(3), BaseObject.OBJECTTYPE.CHARACTER);

			// the pig stops on its way down the line: the rare tyranno's head attack
			// (Monster.OnAttack) stuns it and the bowman
			for (int i = 0; i < 500 && pPig.m_wAIStatus != AniState.STAND; i++)
				p.Game.Frame();
			pPig.OnHittedBuffInfo(BuffInfo.HITTED, 5f, 0.2f);
			pBowman.OnHittedBuffInfo(BuffInfo.HITTED, 5f, 0.2f);
			float fX = pPig.m_pObjectTransform.position.x;
			p.Run("wait 4.5");
			Assert.True(pPig.m_flagStunAttacked);
			Assert.True(pBowman.m_flagStunAttacked);
			Assert.Equal(fX, pPig.m_pObjectTransform.position.x);
			Assert.Equal(AIStatusType.STAND, pBowman.m_wAIStatus);

			p.Run("wait 1");
			Assert.False(pPig.m_flagStunAttacked);
			Assert.False(pBowman.m_flagStunAttacked);
			p.Run("wait 1");
			Assert.NotEqual(fX, pPig.m_pObjectTransform.position.x);
		}
	}
}
