/*
 * Drives single game components outside any scene that would add them. Each test starts a fresh
 * GameRun, which re-runs every static initializer of the game assembly, seeds the random generator
 * with 1 and writes a temporary prefs file. The test then creates the component itself, steps it
 * through host commands or direct Frame calls, and checks positions, materials, textures and
 * flags. Pixel positions are turned into world units through SizeControl, so the expected values
 * follow its scale rather than fixed numbers. Tests that change globals put them back at the end
 * or in a finally block.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Components that no scene of the game adds: attached or called as their own code expects.
public class ComponentTests
{
	// takes the "OnButton" message of UIButtonEffect
	class ButtonTarget : MonoBehaviour
	{
		/// <summary>
		/// -1 means no OnButton has arrived yet. The blink test loops while the value is negative,
		/// so the id it passes (7) must stay non-negative.
		/// </summary>
		public int m_nId = -1;
		void OnButton(int nId) { m_nId = nId; }
	}

	/// <summary>
	/// Converts a layout y in pixels to the world y where a dragged object lands, so the checks
	/// follow SizeControl's scale. x and z are fixed at 0 because only y is compared.
	/// </summary>
	static float LayoutY(float y) { return SizeControl.WorldPoint(0, y, 0).y; }

	[Fact]
	public void StartGameDragKeepsTheButtonBetweenY100And500()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			// The wait gives the scene time to create Btn_Stop(Clone) before the first drag. A
			// drag from y 320 to 384 stays inside the band, so the button follows the pointer
			// exactly.
			p.Run("wait 0.1", "drag 480 320 480 384");
			// GameObject.Find returns null if the clone does not exist yet, and .transform would
			// then throw.
			Transform t = GameObject.Find("Btn_Stop(Clone)").transform;
			Assert.Equal(LayoutY(384), t.position.y, 3);
			// Ending the drag at 630 overshoots the upper bound, so y is held at 500. The next
			// drag, from 500 down to 10, is held at 100.
			p.Run("drag 480 384 480 630");
			Assert.Equal(LayoutY(500), t.position.y, 3);
			p.Run("drag 480 500 480 10");
			Assert.Equal(LayoutY(100), t.position.y, 3);
			// x stays at 0 through all three drags, so the button moves on y only.
			Assert.Equal(0f, t.position.x, 3);
		}
	}

	[Fact]
	public void DragXKeepsTheObjectWithinItsXLimits()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Btn_Stop"));
			go.transform.position = new Vector3(0, 0, -1);	// over StartGame's own button
			// The limits are layout pixels; the checks below convert 800 and 100 through
			// SizeControl.WorldPoint before comparing.
			go.AddComponent<DragGameObjectX>().SetMinMaxX(100, 800);
			// Dragging to x 950 overshoots the maximum, so x is held at 800. The drag back to 5 is
			// held at 100, and y is left untouched at 0.
			p.Run("wait 0.1", "drag 480 300 950 300");
			Assert.Equal(SizeControl.WorldPoint(800, 0, 0).x, go.transform.position.x, 3);
			p.Run("drag 800 300 5 300");
			Assert.Equal(SizeControl.WorldPoint(100, 0, 0).x, go.transform.position.x, 3);
			Assert.Equal(0f, go.transform.position.y, 3);
		}
	}

	[Fact]
	public void SelectStageFlashesTheMushroomWhileThePointerMoves()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject pMushroom = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/NoneObject"));
			pMushroom.name = "mushroom";
			new GameObject("SelectStage").AddComponent<SelectStageMain>();
			p.Run("wait 0.1", "drag 100 100 300 300");
			// Renderer.material returns an instance copy whose name carries a suffix, hence
			// StartsWith. While the pointer moves, the hit material is shown; 0.2 s later the
			// plain one is back.
			Assert.StartsWith("Object_Hit", pMushroom.renderer.material.name);
			p.Run("wait 0.2");
			Assert.StartsWith("NoneObject", pMushroom.renderer.material.name);
		}
	}

	[Fact]
	public void UpgradeWeaponBuildsTheClearBonusPopup()
	{
		using (GameRun p = new GameRun("UpgradeWeapon"))
		{
			p.Run("wait 0.1");
			Assert.Contains("scene UpgradeWeapon", p.Log);
			Transform pContainer = GameObject.Find("BonusContainer").transform;
			// The container holds 12 children; the loop checks only the nine named ones.
			Assert.Equal(12, pContainer.childCount);
			// A missing child makes Find return null and throws before the assert, so each name
			// must match exactly.
			foreach (string sz in new string[] { "ClearBG", "BonusTitle", "BonusBoo1", "BonusBoo2", "BonusPlus", "Bonus100", "Bonus0", "BonusStar1", "BonusStar4" })
				Assert.NotNull(pContainer.Find(sz).gameObject.renderer.materials[0].mainTexture);
			// the left horn is the right one mirrored
			Assert.Equal(-pContainer.Find("BonusBoo2").localScale.x, pContainer.Find("BonusBoo1").localScale.x, 3);
		}
	}

	/// <summary>
	/// Gathers the first material's texture of each gauge segment in child order, so index i is
	/// segment i.
	/// </summary>
	static Texture[] RowTextures(Transform pGage)
	{
		Texture[] pTex = new Texture[pGage.childCount];
		for (int i = 0; i < pTex.Length; i++) pTex[i] = pGage.GetChild(i).gameObject.renderer.materials[0].mainTexture;
		return pTex;
	}

	[Fact]
	public void AbilityObjectFillsTheStatGauges()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject pPanel = new GameObject("Panel");
			AbilityObject pAbility = new AbilityObject(pPanel);
			pAbility.MakeEmptyGage(1);
			// The checks below read the bytes as life 10 (full), attack 0 (empty) and range 4 of
			// 10.
			pAbility.ChangeGage(new byte[] { 10, 0, 4 });
			Texture[] pLife = RowTextures(pPanel.transform.Find("Ability-Life/Gage-Life"));
			Texture[] pAtk = RowTextures(pPanel.transform.Find("Ability-Attack/Gage-Atk"));
			Texture[] pRange = RowTextures(pPanel.transform.Find("Ability-Range/Gage-Range"));
			// Each row has ten segments; the loop indexes all three arrays up to 9 on that basis.
			Assert.Equal(10, pRange.Length);
			// filled segments take the filled tints, the rest the empty ones
			for (int i = 0; i < 10; i++)
			{
				// Life is all filled and attack all empty, so no life texture may appear among the
				// attack textures.
				Assert.DoesNotContain(pLife[i], pAtk);
				Assert.NotNull(pAtk[i]);
				// Range segments 0–3 are filled and must differ from the empty attack ones.
				// Segments 4–9 are empty and must differ from the filled life ones.
				if (i < 4) Assert.DoesNotContain(pRange[i], pAtk);
				else Assert.DoesNotContain(pRange[i], pLife);
			}
		}
	}

	[Fact]
	public void UIAnimationPopupSlidesInAndOut()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			// Saved so the end of the test can put it back after the popup has toggled it.
			bool flagGUIEnabled = GlobalData.g_flagGUIEnabled;
			UIAnimationPopup pPopup = new UIAnimationPopup();
			pPopup.Init();
			// The rect starts one scaled screen height above the top, the hidden place.
			// OnAniMation moves it by ref.
			Rect rect = new Rect(0, GlobalData.CalScreenHeight(-480), 960, 640);
			pPopup.Show();
			// Each frame advances time before one animation step. The 100-frame bound turns a
			// stuck status into a failed assert instead of a hang.
			for (int i = 0; i < 100 && pPopup.m_nPopupStatus == 0; i++) { p.Game.Frame(); pPopup.OnAniMation(ref rect); }
			Assert.Equal(1, pPopup.m_nPopupStatus);
			Assert.Equal(0f, rect.y);
			// While the popup is shown the global GUI flag is off; after Close it is true again.
			Assert.False(GlobalData.g_flagGUIEnabled);
			pPopup.Close();
			for (int i = 0; i < 100 && pPopup.m_flagPopup; i++) { p.Game.Frame(); pPopup.OnAniMation(ref rect); }
			Assert.False(pPopup.m_flagPopup);
			Assert.Equal((float)GlobalData.CalScreenHeight(-480), rect.y);
			Assert.True(GlobalData.g_flagGUIEnabled);
			GlobalData.g_flagGUIEnabled = flagGUIEnabled;
		}
	}

	[Fact]
	public void UIButtonEffectBlinksThenSendsOnButton()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			ButtonTarget pTarget = new GameObject("Target").AddComponent<ButtonTarget>();
			UIButtonEffect pEffect = new UIButtonEffect();
			pEffect.Init(7, pTarget.gameObject, new Rect(10, 10, 64, 64), new Texture2D(64, 64));
			pEffect.StartEffect();
			int nBlinks = 0;
			bool flagLast = false;
			// Loops until the target receives its id, bounded at 100 frames.
			for (int i = 0; i < 100 && pTarget.m_nId < 0; i++)
			{
				p.Game.Frame();
				pEffect.OnEffectButton();
				// Every change of m_flagEffect, on or off, counts as one blink. Ten changes are
				// expected before OnButton arrives, and the flag ends off.
				if (pEffect.m_flagEffect != flagLast) nBlinks++;
				flagLast = pEffect.m_flagEffect;
			}
			Assert.Equal(7, pTarget.m_nId);
			Assert.Equal(10, nBlinks);
			Assert.False(pEffect.m_flagEffect);
		}
	}

	[Fact]
	public void CameraControlDragScrollsBetweenZeroAndItsLimit()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			float fLimit = SizeControl.WorldPoint(1056, 0, 0).x;
			CameraControl pControl = new CameraControl(Camera.main);
			// A pointer delta of -210 must scroll the camera to x 10. The much larger deltas below
			// are held at the limit and at 0.
			pControl.OnTouchCameraMove(new Vector2(-210, 0));
			Assert.Equal(10f, Camera.main.transform.position.x, 3);
			pControl.OnTouchCameraMove(new Vector2(-2100, 0));
			Assert.Equal(fLimit, Camera.main.transform.position.x, 3);
			pControl.OnTouchCameraMove(new Vector2(2100, 0));
			Assert.Equal(0f, Camera.main.transform.position.x, 3);
		}
	}

	[Fact]
	public void FadeInOutFadesOutThenInOverTheScreen()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			FadeInOut pFade = new FadeInOut(new Texture2D(4, 4));
			// The fade covers the full 960 x 640 layout.
			Assert.Equal(new Rect(0, 0, 960, 640), pFade.m_Rect);
			pFade.OnInit(3);	// OUTIN
			float fMax = 0f, fAlpha = 0f;
			for (int i = 0; i < 200 && !pFade.IsEnd(); i++)
			{
				p.Game.Frame();
				// OnFade returns the current alpha. With speed 5 its peak must fall between 1.5
				// and 1.7, and the run must end at 0.01 or less.
				fAlpha = pFade.OnFade(5f);
				fMax = Math.Max(fMax, fAlpha);
			}
			Assert.True(pFade.IsEnd());
			Assert.InRange(fMax, 1.5f, 1.7f);
			Assert.True(fAlpha <= 0.01f);
			Assert.Equal(1f, GUI.color.a);	// the fade's alpha is not left on later GUI
		}
	}

	[Fact]
	public void UIComponentTakesItsRectFromTheLayoutScaledToTheScreen()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			// the layout of the object "Menu": tests/Data/TextData/RectManagerData - Menu.json, made for 480 x 320
			Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Data");
			// The finally block clears the static resource folder even when an assert fails, so
			// later tests do not load from tests/Data.
			try
			{
				RectManager pRectMgr = new GameObject("Menu").AddComponent<RectManager>();
				pRectMgr.Init(new GameObject("MenuUI"));
				// UIComponent, its nested UIType and its fields are reached by name through
				// reflection. Renaming any of them fails only at run time.
				Type type = typeof(RectManager).Assembly.GetType("UIComponent");
				// The layout rect, scaled from 480 x 320 to the screen, must come out as (200,
				// 100, 240, 60). The text key must resolve to "SINGLE MODE" and the style Text22
				// must give font size 22.
				object pText = Activator.CreateInstance(type, "Single", (byte)2, (byte)0, "SELECTMODE_BTN_SINGLEMODE", "Text22", pRectMgr);
				object pIcon = Activator.CreateInstance(type, "Icon", Enum.Parse(type.GetNestedType("UIType"), "RECT_TEXTURE"), "UI/NoFile", pRectMgr);
				Assert.Equal(new Rect(200, 100, 240, 60), ((CRect)type.GetField("m_Rect").GetValue(pText)).rect);
				Assert.Equal("SINGLE MODE", type.GetField("m_String").GetValue(pText));
				Assert.Equal(22, ((GUIStyle)type.GetField("m_Style").GetValue(pText)).fontSize);
				// a zero height is the texture's
				Assert.Equal(new Rect(20, 40, 80, 64), ((CRect)type.GetField("m_Rect").GetValue(pIcon)).rect);
			}
			finally
			{
				Engine.ResourcesFolder = null;
			}
		}
	}

	[Fact]
	public void TutorialPlayGameOnNextStringAdvancesTheScript()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			TutorialPlayGame pTutorial = new GameObject("TutorialPlayGame").AddComponent<TutorialPlayGame>();
			// The typed text is built as children named by their characters. Child 0 therefore
			// names the first letter of the current line.
			p.Run("wait 1");
			Transform pText = GameObject.Find("Tutorial/Description/Text").transform;
			Assert.Equal("N", pText.GetChild(0).name);		// line 0: "Now, I shall tell ya …"
			pTutorial.OnNextString();
			pTutorial.OnNextString();
			p.Run("wait 0.2");
			// line 2: the slot guide, its pointer over the slots, and its text typed
			Assert.Equal("H", GameObject.Find("Tutorial/Description/Text").transform.GetChild(0).name);
			// The expected arrow place comes from layout (220, 700) at depth 2, with a tolerance
			// of 0.1 on x and 0.5 on y.
			Vector3 vArrow = SizeControl.GetWorldPostion(220, 700, 2);
			Assert.InRange(GameObject.Find("Tutorial/Select/ArrDown").transform.position.x, vArrow.x - 0.1f, vArrow.x + 0.1f);
			Assert.InRange(GameObject.Find("Tutorial/Select/ArrDown").transform.position.y, vArrow.y - 0.5f, vArrow.y + 0.5f);
		}
	}

	// select stage
	[Fact]
	public void SelectStageFlashEndsWhileThePointerIsHeldStill()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject pMushroom = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/NoneObject"));
			pMushroom.name = "mushroom";
			new GameObject("SelectStage").AddComponent<SelectStageMain>();
			// A drag that starts and ends at the same point never moves the pointer, so the
			// material stays plain.
			p.Run("wait 0.1", "drag 300 300 300 300");
			Assert.StartsWith("NoneObject", pMushroom.renderer.material.name);
		}
	}

	// sprites and fades
	[Fact]
	public void DNSpriteManagerAutoIdsTakeFreeKeysAfterExplicitOnes()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/NoneObject"));
			DNSpriteManager pMgr = new DNSpriteManager();
			// All four sprites share one GameObject; only the ids differ.
			DNSprite pHigh = new DNSprite(go, 5);
			pMgr.AddDNSprite(pHigh);
			pMgr.AddDNSprite(new DNSprite(go, 3));
			// The two sprites without an id are added after explicit ids 5 and 3. The count of 4
			// and the lookup of 5 show they take free keys and overwrite neither.
			pMgr.AddDNSprite(new DNSprite(go));
			pMgr.AddDNSprite(new DNSprite(go));
			Assert.Equal(4, pMgr.GetCount());
			Assert.Same(pHigh, pMgr.GetDNSprite(5));
		}
	}

	// effects, shadows, cool time markers and the stat panel

	[Fact]
	public void AbilityObjectDestroyTakesOnlyItsOwnRows()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject pFirst = new GameObject("Panel1"), pSecond = new GameObject("Panel2");
			new AbilityObject(pFirst).MakeEmptyGage(1);
			AbilityObject pAbility = new AbilityObject(pSecond);
			pAbility.MakeEmptyGage(2);
			// Only the second panel's rows may go. The wait gives destroyed objects a frame to
			// disappear before the children are counted.
			pAbility.Destroy();
			p.Run("wait 0.1");
			Assert.Equal(0, pSecond.transform.childCount);
			// The first panel keeps its three rows: life, attack and range.
			Assert.Equal(3, pFirst.transform.childCount);
		}
	}

	[Theory]
	[InlineData(102, 16f)]
	[InlineData(4, 32f)]
	public void ShadowTakesTheSizeOfItsTexture(int nID, float fHeight)
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			ShadowObject pShadow = new ShadowObject((GameObject)Resources.Load("UI/Prefab/NoneObject"));
			pShadow.Setup(new GameObject("Unit"), (uint)nID);
			// Expected scale is the world size of a texture 64 px wide and fHeight high; y is not
			// compared.
			Vector3 vScale = SizeControl.GetWorldScale(64f, fHeight);
			Assert.Equal(vScale.x, pShadow.m_pGameObject.transform.localScale.x, 3);
			Assert.Equal(vScale.z, pShadow.m_pGameObject.transform.localScale.z, 3);
		}
	}

	[Fact]
	public void FadeInOutStartedAgainFadesAgain()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			FadeInOut pFade = new FadeInOut(new Texture2D(4, 4));
			pFade.OnInit(1);	// OUT
			for (int i = 0; i < 200 && !pFade.IsEnd(); i++) { p.Game.Frame(); pFade.OnFade(5f); }
			Assert.True(pFade.IsEnd());
			pFade.OnInit(0);	// IN
			// OnInit must clear the finished state at once, before any frame runs.
			Assert.False(pFade.IsEnd());
		}
	}

	[Fact]
	public void SlotCoolTimeMarkerLastsTheWholeCoolTime()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			// as SlotItemMgr.OnCoolTimeObject: under the slot, then set up with a 5 s cool time
			GameObject pSlot = new GameObject("slot_0");
			// Slot scale 0.4 on x and z; the marker's own scale is local to it.
			pSlot.transform.localScale = new Vector3(0.4f, 1f, 0.4f);
			GameObject pMarker = new GameObject("CoolTime");
			pMarker.transform.parent = pSlot.transform;
			pMarker.AddComponent<CoolTimeObject>().Setup(new GameObject("Control"), 0, 5f);
			p.Run("wait 2.5");
			Assert.True(pMarker != null);
			// At 2.5 s of the 5 s cool time the local z scale is between 0.22 and 0.25.
			Assert.InRange(pMarker.transform.localScale.z, 0.22f, 0.25f);
			p.Run("wait 2.6");
			// After 5.1 s the marker has destroyed itself, which Unity's overloaded == reports as
			// null.
			Assert.True(pMarker == null);
		}
	}

	[Fact]
	public void TargetMoveOntoItsOwnPlaceEnds()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			GameObject go = new GameObject("Unit");
			go.transform.position = new Vector3(4.2f, -2f, -3f);
			AnimationEffect pMove = new AnimationEffect(go, AnimationEffect.LINEARINTERPOLATION, false);
			// The target equals the start, so the path has zero length. The move must still report
			// its end within ten 0.02 s steps.
			pMove.SetTargetPosition(go.transform.position);
			for (int i = 0; i < 10; i++) pMove.OnPlay(0.02f);
			Assert.True(pMove.m_flagEnd);
		}
	}

	[Fact]
	public void ArcMoveToTheLeftRisesFirst()
	{
		using (GameRun p = new GameRun("StartGame"))
		{
			// a shot in an arc at a target on its left, as MissileObject.SetUp starts it
			GameObject go = new GameObject("Bullet");
			go.transform.position = new Vector3(4.2f, -2f, -3f);
			AnimationEffect pMove = new AnimationEffect(go, AnimationEffect.PARABOLA, false);
			pMove.SetTargetPosition(new Vector3(-13.3f, -2f, -3f));
			for (int i = 0; i < 10; i++) pMove.OnPlay(0.02f);
			Assert.False(pMove.m_flagEnd);
			// After 0.2 s the shot is more than 0.5 above its start y of -2 and has moved left of
			// x 4, yet its move has not ended.
			Assert.True(go.transform.position.y > -1.5f);
			Assert.True(go.transform.position.x < 4f);
		}
	}
}
