/*
 * Checks the sounds through the screens: music switched off on the title's option panel stays off
 * after a restart, effects switched off silence a click, and two skills cast on the first stage's
 * monsters take effect. Each test drives a GameRun with clicks and waits, then reads its log and
 * live objects. The global sound flags are set back by hand, as a new process would find them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests
{
	// the title's option egg, then the music and effect switches on its open panel
	const string OPTION = "click 60 50";
	const string MUSIC = "click 80 230";
	const string FX = "click 80 150";

	[Fact]
	public void MusicSwitchedOffStaysOffAfterRestart()
	{
		using (GameRun p = new GameRun("GameTitle"))
		{
			p.Run("wait 1");
			Assert.Contains("play bgm_title", p.Log);
			AudioSource pMusic = GameObject.Find("Main Camera").GetComponent<AudioSource>();
			Assert.True(pMusic.isPlaying);

			p.Run(OPTION, "wait 1", MUSIC, "wait 2");
			// the music source may be gone with the switch, so null counts as stopped.
			Assert.True(pMusic == null || !pMusic.isPlaying);
			Assert.Equal(0, GlobalData.g_BGMSoundMgr.GetCount());

			GlobalData.g_flagBGMSound = true;	// as a new process starts
			GameRun q = p.Restart("GameTitle");
			q.Run("wait 2");
			Assert.Contains("scene GameTitle", q.Log);
			// the saved switch outlives the restart, so the title's music never starts.
			Assert.DoesNotContain("play bgm_title", q.Log);
		}
	}

	[Fact]
	public void ClickPlaysItsSoundUnlessFxIsOff()
	{
		try
		{
			using (GameRun p = new GameRun("GameTitle"))
			{
				p.Run("wait 1", OPTION, "wait 1");
				Assert.Contains("play fx_0001", p.Log);

				// switched off, then Play: the click still waits for its clip, but nothing sounds
				int nBefore = p.Log.Length;
				// FX switches effects off; 460 140 is the title's Play.
				p.Run(FX, "wait 1", "click 460 140", "wait 3");
				Assert.Contains("scene Prologue", p.Log);
				// only the log after nBefore counts, since the option click already played
				// fx_0001.
				Assert.DoesNotContain("play fx", p.Log.Substring(nBefore));
			}
		}
		finally
		{
			GlobalData.g_flagFXSound = true;	// as a new process starts
		}
	}

	[Fact]
	public void ThunderAndFireChangeTheDinosaursOnTheStone()
	{
		using (GameRun p = new GameRun("PlayGame"))
		{
			SingleTon.MyChar.OnChoiceStage(1, 4);	// as the world map chooses a stage
			p.Run("wait 18");
			MapObject pMap = GameObject.Find("Main Camera").GetComponent<MapObject>();
			List<Stone> listStone = new List<Stone>();
			foreach (Stone pStone in pMap.m_pMapinfo.m_pStoneLineMgr.GetStoneList())
			{
				// only stones with a monster are kept; the first two take the skills.
				if (pStone.GetPlayObjectList((byte)BaseObject.OBJECTTYPE.MONSTER).Count > 0) listStone.Add(pStone);
			}
			Monster pThunder = (Monster)listStone[0].GetPlayObjectList((byte)BaseObject.OBJECTTYPE.MONSTER)[0];
			Monster pFire = (Monster)listStone[1].GetPlayObjectList((byte)BaseObject.OBJECTTYPE.MONSTER)[0];
			float fHp = pThunder.m_BaseInfo.m_fHp;

			// skill 0 on the first such stone, skill 1 on the second; the dump then logs their
			// effect objects.
			pMap.OnAddSkill(0, listStone[0]);
			pMap.OnAddSkill(1, listStone[1]);
			p.Run("dump", "wait 1");
			Assert.Contains("obj Thunder pos", p.Log);
			Assert.Contains("obj Fire pos", p.Log);
			Assert.True(pThunder.m_BaseInfo.m_fHp < fHp);
			Assert.NotNull(pThunder.m_pBuffInfoMgr.GetBuffInfo(BuffInfo.STOP));
			Assert.Equal(BaseObject.AISTATUS_BURN, pFire.m_wAIStatus);
		}
	}
}
