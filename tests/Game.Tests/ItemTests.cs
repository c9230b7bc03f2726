// Job 7: items equipped in the item popup (58) from the stage deck, and used in battle.
using Xunit;

public class ItemTests
{
	static DataInfo D { get { return DataInfo.getInstance; } }

	// Drag grey stones (item 0, 3 from the first daily gift) and item 2 onto the slots, drag item
	// 2 off again; in battle the slot gives 10 grey stones and one item is spent and saved. Back
	// asks to give up: Continue resumes, Give up returns to the deck.
	[Fact]
	public void EquipAndUseItems()
	{
		using(Harness h = new Harness()) {
			SingleGameTests.ToDeck(h);
			SingleGameTests.Go(h, 930, 250, 58);
			h.Drag(300, 350, 400, 240);
			h.Drag(500, 350, 500, 240);
			Assert.Equal(new int[] { 0, 2 }, new int[] { D.getEquipItem(0), D.getEquipItem(1) });
			h.Drag(500, 240, 500, 350);
			Assert.Equal(new int[] { 0, -1, -1 }, new int[] { D.getEquipItem(0), D.getEquipItem(1), D.getEquipItem(2) });
			SingleGameTests.Go(h, 760, 160, 56);
			Assert.True(h.Shows("sprite 30/Item0_1 740,282"), h.Screen);
			SingleGameTests.Start(h);
			Stage st = SingleGameTests.Game.stage;
			int grey = st.playerStone[DataInfo.STONE_DIAMOND];
			h.Tap(840, 556);
			Assert.Equal(grey + 10, st.playerStone[DataInfo.STONE_DIAMOND]);
			Assert.Equal(2, D.getHaveItem(0));

			h.Tap(960, 20);
			Assert.True(h.Until(() => h.Shows("Give up the game?"), 30), h.Screen);
			h.Step(5);
			h.Tap(400, 410);
			Assert.True(h.Until(() => !st.gTimer.isPause(), 30), "not resumed");
			h.Step(5);
			h.Tap(960, 20);
			Assert.True(h.Until(() => h.Shows("Give up the game?"), 30), h.Screen);
			h.Step(5);
			SingleGameTests.Go(h, 590, 410, 56);
			Harness.App.loadGameData();
			Assert.Equal(2, D.getHaveItem(0));
			Assert.Equal(0, D.getEquipItem(0));
		}
	}

	// On the deck an equipped item's slot buys one more for 100 elroro; short of that, the "not
	// enough" popup and nothing bought.
	[Fact]
	public void ItemBoughtOnTheDeckCostsItsPrice()
	{
		using(Harness h = new Harness()) {
			SingleGameTests.ToDeck(h);
			SingleGameTests.Go(h, 930, 250, 58);
			h.Drag(300, 350, 400, 240);
			SingleGameTests.Go(h, 760, 160, 56);
			D.addElroro(150);
			h.Tap(760, 300);
			h.Step(5);
			Assert.Equal(4, D.getHaveItem(0));
			Assert.Equal(50, D.getElroro());
			h.Tap(760, 300);
			Assert.True(h.Until(() => h.Shows("Not enough mana stones"), 30), h.Screen);
			Assert.Equal(4, D.getHaveItem(0));
			Assert.Equal(50, D.getElroro());
		}
	}
}
