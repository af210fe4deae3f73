using UnityEngine;

/// <summary>
/// Game settings: the language, the difficulty and the tuning values of play.
/// Positions named "Position" or "Popup" are layout pixels (960 x 640, y up) with the camera
/// distance as z, as SizeControl.initObj takes them; the resource positions are world points.
/// </summary>
public static class GameConfig
{
	private static byte m_bLanguage = 0;			// 0 Korean, 1 English
	private static bool m_flagEasyMode = false;	// easy mode weakens the dinosaurs

	// mini-game stage IDs, one on each map: 0 wild boar hunt, 1 clam trap, 2 egg bomb,
	// 3 ice break (map 4), 4 sky cannibal, 5 toadstool
	private static ushort[] m_wMiniGameStage = new ushort[] { 5, 15, 25, 35, 45, 55 };

	//------------------------------------------------------------------
	// language and difficulty
	//------------------------------------------------------------------
	public static void SetLanguage(byte bLanguage)
	{
		m_bLanguage = bLanguage;
	}

	public static byte GetLanguage()
	{
		return m_bLanguage;
	}

	public static void SetEasyMode(bool flagEasyMode)
	{
		m_flagEasyMode = flagEasyMode;
	}

	public static bool IsEasyMode()
	{
		return m_flagEasyMode;
	}

	//------------------------------------------------------------------
	// stages
	//------------------------------------------------------------------
	public static ushort[] GetMiniGameStage()
	{
		return m_wMiniGameStage;
	}

	public static ushort GetMiniGameStage(int nIndex)
	{
		return m_wMiniGameStage[nIndex];
	}

	// first stage that opens the inventory; earlier stages use the stage's own item list
	public static ushort GetOpenInven()							{ return 7; }
	// the thunder magic is taught on its open stage (tutorial 3), the fire magic opens as its stage starts
	public static ushort GetThunderMagicOpenStage()				{ return 3; }
	public static ushort GetFireMagicOpenStage()				{ return 11; }
	// shop offers on the result of the stage before these IDs (the current ID is already advanced)
	public static ushort GetDoubleRewardPromotionStageID()		{ return 6; }
	public static ushort GetClamTrapPromotionStageID()			{ return 16; }
	public static ushort GetEggBombPromotionStageID()			{ return 26; }
	public static ushort GetSkyCannivalPromotionStageID()		{ return 46; }

	//------------------------------------------------------------------
	// money and resource
	//------------------------------------------------------------------
	public static uint GetDefaultMoney()						{ return 5000; }	// money of a new profile
	public static uint GetGainResource()						{ return 300; }		// resource at stage start
	public static uint GetMaxGainResource()						{ return 35; }		// a worker's gain per work cycle
	// a worker carries its load home once it holds this much, by grade
	public static ushort GetGainResourceAmount()				{ return 70; }
	public static ushort GetGainResourceAmount_L2()				{ return 105; }
	public static ushort GetGainResourceAmount_L3()				{ return 140; }
	// a worker's extra move speed ratio, by grade
	public static float GetWorkerSpeed()						{ return 0.1f; }
	public static float GetWorkerSpeed_L2()						{ return 0.2f; }
	public static float GetWorkerSpeed_L3()						{ return 0.3f; }
	// world points where the mushrooms come up (a random offset is added)
	public static Vector3 GetResourcePosition()					{ return new Vector3(-7.0f, -5.5f, -3.0f); }
	public static Vector3 GetResourceRandPosition()				{ return new Vector3(-12.0f, 2.0f, -3.0f); }
	public static float GetMushScale()							{ return 0.5f; }	// the mushroom that flies to the resource icon

	//------------------------------------------------------------------
	// units
	//------------------------------------------------------------------
	public static byte GetMaxMoveStone()						{ return 3; }		// stones a fighter may step forward
	public static float GetIceTime()							{ return 30.0f; }	// seconds until a unit freezes (map 4)
	public static float GetIceTimeMin()							{ return 3.0f; }	// ice trees of the ice break mini-game
	public static float GetIceTimeMax()							{ return 6.0f; }
	public static byte GetIceBreakTouchCount()					{ return 3; }		// touches that only crack the ice
	public static int GetCocoSpawnSound()						{ return 50; }		// percent chance of a step sound
	public static int GetDinoSpawnSound()						{ return 50; }
	// easy mode factors of a dinosaur's HP, attack power, attack time and move speed
	public static float GetMonDifficultyHP()					{ return 0.7f; }
	public static float GetMonDifficultyAP()					{ return 0.7f; }
	public static float GetMonDifficultyAT()					{ return 1.3f; }
	public static float GetMonDifficultyMS()					{ return 0.8f; }
	public static float GetWildBoarSpeed()						{ return 1.5f; }
	public static uint GetWildBoarReward()						{ return 50; }		// beans of a kicked boar's mushroom

	//------------------------------------------------------------------
	// magic and item cool times (seconds)
	//------------------------------------------------------------------
	public static float GetThunderMagicCoolTime()				{ return 8.0f; }
	public static float GetFireMagicCoolTime()					{ return 12.0f; }
	public static float GetCoolTimeTrap()						{ return 5.0f; }
	public static float GetCoolTimeBomb()						{ return 3.0f; }
	public static float GetCoolTimePlant()						{ return 4.0f; }

	//------------------------------------------------------------------
	// mini-game scores
	//------------------------------------------------------------------
	public static uint GetBonusScoreIcebreak()					{ return 100; }
	public static uint GetBonusScoreMushroom()					{ return 50; }
	public static uint GetBonusScoreWildboar()					{ return 100; }
	public static float GetMushDelay()							{ return 0.3f; }	// spawn wait unit of the toadstool and ice break games

	//------------------------------------------------------------------
	// UI
	//------------------------------------------------------------------
	public static float GetDelayTime()							{ return 0.3f; }	// seconds between two mouse clicks
	public static float GetEndDelay()							{ return 2.0f; }	// wait before the win result
	public static int GetScrollTime()							{ return 2; }		// ticks per step of the rolling score
	public static Vector3 GetMiniPopup()						{ return new Vector3(224, 480, 3.0f); }
	public static Vector3 GetReadyPosition()					{ return new Vector3(224, 384, 3.0f); }
	public static Vector3 GetWarningPosition()					{ return new Vector3(224, 448, 3.0f); }
	public static Vector3 GetFinalPosition()					{ return new Vector3(-32, 384, 3.0f); }
	public static float GetWarningShowTime()					{ return 0.6f; }	// blink of the warning wave
	public static float GetWarningDisableTime()					{ return 0.3f; }
	public static float GetDinoShowTime()						{ return 1.0f; }	// blink of the new dinosaur notice
	public static float GetDinoDisableTime()					{ return 0.3f; }
}
