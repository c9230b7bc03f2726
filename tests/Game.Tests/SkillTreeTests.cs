// Job 6: the skill tree (state 53), and the rules it rests on.
using System;
using Xunit;

public class SkillTreeTests
{
	// Main menu (where atMenu runs) → bt_skill → the skill tree.
	internal static void ToSkillTree(Harness h, Action<Harness> atMenu = null)
	{
		h.ToMainMenu();
		if(atMenu != null) atMenu(h);
		SingleGameTests.Go(h, 70, 50, 53);
		// A new player first sees two tutorial pages; each tap turns one.
		for(int i = 0; i < 3 && h.Shows("sprite 40/t"); i++) Tap(h, 512, 300);
	}

	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(5);
	}

	static DataInfo D { get { return DataInfo.getInstance; } }

	static bool Equipped(int skill)
	{
		for(int i = 0; i < 7; i++) if(D.getEquipSkillIndex(i) == skill) return true;
		return false;
	}

	// Learn Wall (250 elroro), upgrade Militia to level 2 (250), buy a third equip slot (300),
	// drag Wall into it and FireVolt out of the bar; back saves it all.
	[Fact]
	public void LearnUpgradeBuySlotAndEquip()
	{
		using(Harness h = new Harness()) {
			ToSkillTree(h);
			D.addElroro(1000);
			Tap(h, 370, 230);
			Tap(h, 850, 460);
			Assert.True(D.IsAbleSkill(3));
			Assert.Equal(750, D.getElroro());
			int militia = D.getHaveSKill(0);
			Tap(h, 370, 130);
			Tap(h, 850, 460);
			Assert.Equal(militia + 1, D.getHaveSKill(0));
			Assert.Equal(500, D.getElroro());
			Tap(h, 70, 260);
			Assert.True(h.Until(() => h.Shows("Buy a skill slot"), 30), h.Screen);
			Tap(h, 400, 410);
			Assert.Equal(3, D.getEquipInventory());
			Assert.Equal(200, D.getElroro());
			h.Drag(370, 230, 80, 260);
			h.Step(5);
			Assert.Equal(3, D.getEquipSkillIndex(2));
			h.Drag(80, 190, 500, 400);
			h.Step(5);
			Assert.False(Equipped(11));
			Assert.True(Equipped(0) && Equipped(3));
			SingleGameTests.Go(h, 960, 20, 2);
			Harness.App.loadGameData();
			Harness.App.loadConfiguration();
			Assert.True(D.IsAbleSkill(3) && D.getHaveSKill(0) == militia + 1 && D.getEquipInventory() == 3);
			Assert.True(Equipped(3) && !Equipped(11));
			Assert.Equal(200, D.getElroro());
		}
	}

	// Militia at its top level (10) and every stage cleared, so no stage cap: selected in the bar,
	// a tap on upgrade costs nothing and leaves the level.
	[Fact]
	public void NoUpgradePaidAtTheTopLevel()
	{
		using(Harness h = new Harness()) {
			ToSkillTree(h, m => {
				D.stageClearValue[0, 64] = 3;
				D.haveSkill[0, 0] = (int)def.protectData(10);
				DataInfo.equipSkill[0].nLevel = 10;
				Harness.App.saveGameData();
				Harness.App.loadGameData();
			});
			D.addElroro(1000);
			Tap(h, 80, 125);
			Tap(h, 850, 460);
			Assert.Equal(1000, D.getElroro());
			Assert.Equal(10, D.getHaveSKill(0));
		}
	}

	// Short of elroro, neither a skill nor a slot is bought: the "not enough" popup instead.
	[Fact]
	public void NoLearningOrSlotWithoutElroro()
	{
		using(Harness h = new Harness()) {
			ToSkillTree(h);
			Assert.Equal(0, D.getElroro());
			Tap(h, 370, 230);
			Tap(h, 850, 460);
			Assert.True(h.Until(() => h.Shows("Not enough mana stones"), 30), h.Screen);
			Tap(h, 400, 410);
			Assert.False(D.IsAbleSkill(3));
			Tap(h, 70, 260);
			Assert.True(h.Until(() => h.Shows("Buy a skill slot"), 30), h.Screen);
			Tap(h, 400, 410);
			Assert.True(h.Until(() => h.Shows("Not enough mana stones"), 30), h.Screen);
			Assert.Equal(2, D.getEquipInventory());
		}
	}

	// Reset needs 10 cash; it takes back the learned skill and the bought slot and refunds the
	// elroro they cost. Items (3 grey stones from the first daily gift) are not skills: kept.
	[Fact]
	public void ResetRefundsSkillsForCash()
	{
		using(Harness h = new Harness()) {
			ToSkillTree(h);
			D.addElroro(1000);
			Tap(h, 370, 230);
			Tap(h, 850, 460);
			Tap(h, 70, 260);
			Tap(h, 400, 410);
			Assert.Equal(450, D.getElroro());
			Tap(h, 790, 25);
			Assert.True(h.Until(() => h.Shows("Reset skills"), 30), h.Screen);
			Tap(h, 600, 410);
			Assert.True(h.Until(() => h.Shows("Not enough cash"), 30), h.Screen);
			Tap(h, 400, 410);
			Assert.True(D.IsAbleSkill(3));
			D.addCash(10);
			Tap(h, 790, 25);
			Assert.True(h.Until(() => h.Shows("Reset skills"), 30), h.Screen);
			Tap(h, 600, 410);
			Assert.Equal(0, D.getCash());
			Assert.Equal(1000, D.getElroro());
			Assert.False(D.IsAbleSkill(3));
			Assert.Equal(2, D.getEquipInventory());
			Assert.Equal(3, D.getHaveItem(0));
		}
	}

	// Altar of Combat (skill 12, mob 8) carries the attack aura (ability 31); its info panel
	// shows the aura's bonus, read from the ability byte of its mob record.
	[Fact]
	public void InfoShowsTheAltarsAura()
	{
		using(Harness h = new Harness()) {
			ToSkillTree(h);
			Tap(h, 200, 180);
			Tap(h, 580, 280);
			Assert.True(h.Shows("Altar of Combat"), h.Screen);
			Assert.True(h.Shows("text \"20\""), h.Screen);
		}
	}
}
