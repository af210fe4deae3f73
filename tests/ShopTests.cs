using Prime31;
using UnityEngine;
using Xunit;

// The shop, from the play scene's offer and from its own scene, driven by clicks inside ShopUI's hit rects.
public class ShopTests
{
	const string Stage5 = "click 804 336";			// WorldMapUI m_RectStage[4] (740, 272, 128, 128)
	const string Next = "click 630 90";				// PlayGameUI m_RectClear[1] (510, 55, 250, 70)
	const string GoShop = "click 660 228";			// PlayGameUI m_RectClear[5] (532, 200, 256, 56)
	const string Skip = "click 880 35";				// TutorialShop m_RectSkip (830, 10, 120, 50)
	const string Buy = "click 428 78";				// ShopUI m_RectBuy (300, 46, 256, 64)
	const string Back = "click 905 595";			// ShopUI m_RectBack (850, 550, 110, 90)

	// a click on a drawn object (an item cell or a pack's Get button), inside its ShopUI hit rect
	static string ClickOn(string szPath)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(GameObject.Find(szPath).transform.position);
		return "click " + (int)v.x + " " + (int)v.y;
	}

	static Inventory Sack()
	{
		return SingleTon.MyChar.m_InventoryMgr.m_pSackInventory;
	}

	[Fact]
	public void ShopOpensFromTheOfferAfterAClearWithTheOfferFirst()
	{
		using (GameRun p = new GameRun("WorldMap", "topStage", 4, "stage4", 1, "Tutorial5", 1))
		{
			p.Run("wait 2", Stage5, "wait 70", Next, "wait 3", GoShop, "wait 3");
			Assert.Contains("scene Shop", p.Log);
			// stage 6 offers the double bonus: its pack heads the column
			Assert.True(GameObject.Find("Pack_8/Get").transform.position.y > GameObject.Find("Pack_0/Get").transform.position.y);
			p.Run(Back, "wait 2");
			Assert.Contains("scene Inventory", p.Log.Substring(p.Log.IndexOf("scene Shop")));
		}
	}

	[Fact]
	public void ItemBoughtWithEnoughMoneyIsInTheSackAfterARestart()
	{
		using (GameRun p = new GameRun("Shop", "money", 90000))
		{
			p.Run("wait 1", Skip, "wait 1");
			p.Run(ClickOn("ItemList/Item_1033"), "wait 1", Buy, "wait 2");
			using (GameRun q = p.Restart("Shop"))
			{
				q.Run("wait 1");
				Assert.NotNull(Sack().GetRefItem(1033));
				Assert.Equal(40000u, SingleTon.MyChar.m_dwMoney);
				Assert.Null(GameObject.Find("Tutorial"));
			}
		}
	}

	// a skip while the first line is typed, a tick before its next letter: the text goes with the
	// tutorial
	[Fact]
	public void SkipWhileALineIsTypedLeavesNoText()
	{
		using (GameRun p = new GameRun("Shop"))
		{
			p.Run("wait 1", Skip, "wait 1");
			Assert.Null(GameObject.Find("Description/Text"));
			Assert.Equal(1, p.PrefInt("Tutorial5"));
		}
	}

	[Fact]
	public void ItemWithTooLittleMoneyChangesNothing()
	{
		using (GameRun p = new GameRun("Shop", "money", 40000, "Tutorial5", 1))
		{
			p.Run("wait 1");
			p.Run(ClickOn("ItemList/Item_1033"), "wait 1", Buy, "wait 2", "dump");
			Assert.Contains("Popup/GUIText: 콩이 부족합니다.", p.Log);
			Assert.Equal(40000, p.PrefInt("money"));
			Assert.Null(Sack().GetRefItem(1033));
		}
	}

	[Fact]
	public void PackShowsTheFailureNoticeAndGrantsNothing()
	{
		using (GameRun p = new GameRun("Shop", "money", 1000, "Tutorial5", 1))
		{
			p.Run("wait 1");
			p.Run(ClickOn("Pack_0/Get"), "wait 2", "dump");
			Assert.Contains("Popup/GUIText: 죄송합니다.", p.Log);
			Assert.Equal(1000, p.PrefInt("money"));
		}
	}

	[Fact]
	public void PackPaidIsGrantedOnce()
	{
		GoogleIAB.answerPaidForTest = true;
		try
		{
			using (GameRun p = new GameRun("Shop", "money", 1000, "Tutorial5", 1))
			{
				p.Run("wait 1");
				p.Run(ClickOn("Pack_0/Get"), "wait 2");
				Assert.Equal(101000, p.PrefInt("money"));
				using (GameRun q = p.Restart("Shop"))
				{
					q.Run("wait 2");
					Assert.Equal(101000, q.PrefInt("money"));
				}
			}
		}
		finally
		{
			GoogleIAB.answerPaidForTest = false;
		}
	}
}
