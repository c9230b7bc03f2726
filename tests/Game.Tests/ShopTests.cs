// Job 10, the shop: items for elroro, elroro packs and the 5000 → 10 exchange, skins and castles,
// real-money cash (billing stand-in: unpaid).
using System;
using System.IO;
using Xunit;

public class ShopTests
{
	static DataInfo D { get { return DataInfo.getInstance; } }

	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(3);
	}

	// Main menu `shop`, then the tab whose button is at (x, 80).
	static void ToShop(Harness h, int tab)
	{
		Tap(h, 480, 60);
		Assert.True(h.Until(() => h.State == 4 && h.Scene == 1 && h.Shows("bt_castle"), 60), "no shop");
		Tap(h, tab, 80);
	}

	static GameServer.Account Account(Harness h)
	{
		return GameServer.Store.Load(h.ServerDir).ByDevice(h.DeviceId);
	}

	// Answers a popup: 1 = the right-hand (yes) button, 0 = the left one.
	static void Answer(Harness h, string text, int yes)
	{
		Assert.True(h.Until(() => h.Shows(text), 30), h.Screen);
		h.Step(2);
		Tap(h, yes == 1 ? 560 : 370, 410);
		Assert.True(h.Until(() => Harness.App.nPopupState == 0 && h.Scene == 1, 30), h.Screen);
	}

	[Fact]
	public void ItemBoughtForElroro()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			D.addElroro(150);
			ToShop(h, 510);
			int n = D.getHaveItem(2);
			Tap(h, 512, 530);
			Assert.Equal(n + 1, D.getHaveItem(2));
			Assert.Equal(50, D.getElroro());
			h.Step(10);
			Assert.Equal(50, Account(h).Gold);
			Assert.Equal((n + 1).ToString(), Account(h).Data[3].Split(',')[2]);
		}
	}

	// Without the money: an item (elroro), an elroro pack (cash) and the exchange (under 5000)
	// each end in the "not enough" popup with nothing taken or given.
	[Fact]
	public void PurchaseWithoutEnoughMoneyIsRefused()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			D.addElroro(99);
			D.addCash(4);
			int n = D.getHaveItem(2);
			ToShop(h, 510);
			Tap(h, 512, 530);
			Answer(h, "Not enough mana stones", 0);
			Tap(h, 700, 80);
			Tap(h, 384, 530);
			Answer(h, "Not enough cash", 0);
			Tap(h, 900, 80);
			Tap(h, 140, 530);
			Answer(h, "Not enough mana stones", 0);
			Assert.Equal(n, D.getHaveItem(2));
			Assert.Equal(99, D.getElroro());
			Assert.Equal(4, D.getCash());
		}
	}

	[Fact]
	public void ExchangeGivesTenCashForFiveThousandElroro()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			D.addElroro(5200);
			ToShop(h, 900);
			Tap(h, 140, 530);
			Answer(h, "in exchange for 5000", 1);
			Assert.Equal(200, D.getElroro());
			Assert.Equal(10, D.getCash());
			h.Step(10);
			Assert.Equal(200, Account(h).Gold);
			Assert.Equal(10, Account(h).Cash);
		}
	}

	// The billing stand-in answers unpaid, so nothing is granted, ads stay on, and input
	// is released.
	[Fact]
	public void RealMoneyPurchaseEndsUnpaid()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			ToShop(h, 900);
			Tap(h, 384, 530);
			TextWriter o = Console.Out;
			StringWriter w = new StringWriter();
			Console.SetOut(w);
			try { Answer(h, "0.99$", 1); h.Step(5); } finally { Console.SetOut(o); }
			Assert.Contains("enter room -888", w.ToString());
			Assert.False(PacketSyncInfo.getInstance.IsInAppProcess());
			Assert.False(Harness.App.IsShowWait());
			Assert.Equal(0, D.getCash());
			Assert.Equal(0, MainApp.my.Purchased);
			Assert.True(D.IsAdShow());
			Tap(h, 510, 80);
			Assert.True(h.Until(() => h.Shows("shop_bg3"), 30), h.Screen);
			Assert.Equal(0, Account(h).Cash);
		}
	}

	// A skin upgraded for cash and a castle chosen in the shop are still there after a restart.
	[Fact]
	public void SkinAndCastleChoiceSurviveRestart()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			D.setHaveCharacter(6, 0);
			Harness.App.saveConfiguration();
			D.addCash(20);
			ToShop(h, 120);
			Tap(h, 190, 170);
			Tap(h, 800, 470);
			Assert.Equal(2, D.upgradeSkill[0, 0]);
			Tap(h, 320, 80);
			Tap(h, 700, 550);
			Assert.Equal(6, D.getStructureType());
			h.Restart();
			h.ToMainMenu();
			Assert.Equal(2, D.upgradeSkill[0, 0]);
			Assert.Equal(6, D.getStructureType());
		}
	}
}
