// Job 5: a single-player stage (world map 55 → stage deck 56 → battle 20), and the slips mended
// in battle. Battles run in real time.
using System;
using Xunit;

public class SingleGameTests
{
	internal static CtrlSingleGame Game { get { return Harness.App.ctrlSingleGame; } }

	// Taps (x, y) until the game is in state `state` and settled.
	internal static void Go(Harness h, int x, int y, int state)
	{
		int from = h.State;
		Assert.True(h.Until(() => { if(h.State == from) h.Tap(x, y); return h.State == state && h.Scene == 1; }, 150), "not in state " + state + ":\n" + h.Screen);
		h.Step(10);
	}

	// Main menu (where atMenu runs) → world map → stage 1's deck, its two tutorial pages turned.
	internal static void ToDeck(Harness h, Action<Harness> atMenu = null)
	{
		h.ToMainMenu();
		if(atMenu != null) atMenu(h);
		Go(h, 760, 380, 55);
		h.Step(20);
		Go(h, 55, 125, 56);
		for(int i = 0; i < 3 && h.Shows("sprite 40/t"); i++) h.Tap(500, 200);
	}

	// The deck's start → the battle, running.
	internal static void Start(Harness h)
	{
		Go(h, 740, 480, 20);
		Assert.True(h.Until(() => Game != null && Game.nShot == 2, 150), "no battle");
	}

	internal static void StartStage(Harness h)
	{
		ToDeck(h);
		Start(h);
	}

	// Taps every stone and coin on screen.
	static void Collect(Harness h)
	{
		foreach(Stone s in Game.stage.stoneList) {
			if(s != null && s.y > 0 && s.y < 560) h.Tap(s.x + 10, s.y + 20);
		}
	}

	// Stage 1 won by Militia on lane 0, back on the map with stage 2 opened.
	internal static void Win(Harness h)
	{
		for(int i = 0; i < 200 && Game.nShot == 2; i++) {
			Collect(h);
			h.Tap(50, 110);		// the first skill, Militia
			h.Tap(480, 330);	// cast it on lane 0
			h.Step(6);
		}
		Assert.Equal(3, Game.nShot);
		h.Step(40);
		Go(h, 512, 300, 55);
		Assert.True(h.Until(() => h.Shows("sprite 32/stage_star0 96,90"), 60), "stage 2 not opened:\n" + h.Screen);
	}

	static long Elroro { get { return DataInfo.getInstance.getElroro(); } }

	// Skills are equipped on the deck by drag. Stage 1 won: three stars in time, 100 elroro a
	// star, the stars saved, the next stage opened on the map; and the reward is in the save the
	// game loads back. Signed in to Facebook, the map then offers to post the clear (job 18):
	// Post sends it and gives 5 cash, once.
	[Fact]
	public void StageWon()
	{
		using(Harness h = new Harness()) {
			ToDeck(h, m => {
				OptionTests.ToOptions(m);
				m.Tap(760, 170);
				Assert.True(m.Until(() => m.Shows("Facebook_logout"), 60), m.Screen);
				Go(m, 970, 20, 2);
			});
			h.Drag(180, 350, 180, 500);	// FireVolt out of the bar
			Assert.Equal(-1, DataInfo.getInstance.getEquipSkillIndex(1));
			h.Drag(60, 460, 180, 350);	// and back from the owned skills
			Assert.Equal(11, DataInfo.getInstance.getEquipSkillIndex(1));
			Start(h);
			long before = Elroro;
			Win(h);
			Assert.Equal(3, DataInfo.getInstance.stageClearValue[0, 0]);
			Assert.True(Elroro >= before + 300, "reward " + (Elroro - before));
			Assert.True(h.Until(() => h.Shows("Congratulation!"), 150), h.Screen);
			long cash = DataInfo.getInstance.getCash();
			h.Step(2);
			Assert.Contains("Facebook wall post:", MenuTests.Printed(() => { h.Tap(600, 410); h.Step(3); }));
			Assert.Equal(cash + 5, DataInfo.getInstance.getCash());
			Harness.App.FB_reward();
			Assert.Equal(cash + 5, DataInfo.getInstance.getCash());
			long won = Elroro;
			Harness.App.loadConfiguration();
			Harness.App.loadGameData();
			Assert.Equal(won, Elroro);
			Assert.Equal(3, DataInfo.getInstance.stageClearValue[0, 0]);
			Assert.Equal(0, DataInfo.getInstance.stageClearValue[0, 1]);
			Assert.Equal(-1, DataInfo.getInstance.stageClearValue[0, 2]);
		}
	}

	// Stage 1 lost (nothing cast): the coin picked up is kept and saved, the stage stays
	// uncleared, and stage 2 stays locked: its button does nothing.
	[Fact]
	public void StageLost()
	{
		using(Harness h = new Harness()) {
			StartStage(h);
			long before = Elroro;
			bool coin = false;
			for(int i = 0; i < 3000 && Game.nShot == 2; i++) {
				Stone s = Game.stage.stoneList[0];
				if(!coin && s != null && s.y > 150) {
					h.Tap(s.x + 10, s.y + 20);
					coin = true;
				}
				h.Step();
			}
			Assert.Equal(4, Game.nShot);
			h.Step(40);
			Go(h, 512, 300, 55);
			Assert.Equal(before + 5, Elroro);
			Assert.Equal(0, DataInfo.getInstance.stageClearValue[0, 0]);
			h.Step(30);
			h.Tap(131, 125);
			h.Step(30);
			Assert.Equal(55, h.State);
			Assert.Equal(-1, DataInfo.getInstance.stageClearValue[0, 1]);
			Harness.App.loadConfiguration();
			Assert.Equal(before + 5, Elroro);
		}
	}

	// Coins fill slots 0-2 of the stone list. Three coins nobody taps fall off the screen
	// (about 14 s); the next coin must still appear.
	[Fact]
	public void CoinsFallenOffScreenLeaveRoom()
	{
		using(Harness h = new Harness()) {
			StartStage(h);
			Stage st = Game.stage;
			for(int i = 0; i < 3; i++) st.popStone(4, 0, -1, 0);	// as the coin timer does
			Assert.True(h.Until(() => Array.TrueForAll(st.stoneList, s => s == null || s.type != 4 || s.y > 650), 600), "coins still falling");
			st.popStone(4, 0, -1, 0);
			h.Step();
			Assert.Contains(st.stoneList, s => s != null && s.type == 4 && s.y < 600);
		}
	}

	// Casts skill n (level 1) on lane 0 at offset (-1: the start) for side, as the game casts it.
	static Creature Cast(Stage st, int n, int side, int offset)
	{
		Skill s = new Skill(n, 1);
		s.setMMR();
		Assert.True(s.castSkill(st, side, 0, offset, 0));
		return st.mobList.getMob(st.mobList.getMobNum() - 1);
	}

	// Lane auras of units already in the lane are taken off again when the altar that gave them
	// falls: the Altar of Protection's (Defender: more HP for a Militia of its side) and the
	// Altar of Fog's (Tower shooter: less range for an enemy Militia). Two Altars of Flight make
	// an ally fly once, and it lands when both fall, though the enemy's altar stands.
	[Fact]
	public void LaneAurasRemovedAsAdded()
	{
		using(Harness h = new Harness()) {
			StartStage(h);
			Stage st = Game.stage;
			Creature ally = Cast(st, 0, Creature.PLAYER, -1), foe = Cast(st, 0, Creature.ENEMY, -1);
			Creature guard = Cast(st, 22, Creature.PLAYER, 130), fog = Cast(st, 32, Creature.PLAYER, 150);
			Creature wing = Cast(st, 29, Creature.PLAYER, 170), wing2 = Cast(st, 29, Creature.PLAYER, 190);
			Cast(st, 29, Creature.ENEMY, 50);
			Assert.True(ally.maxHP > ally.oriHP && foe.range < foe.oriRG, "no auras");
			Assert.Equal(1, ally.flying);
			h.Step(10);
			guard.HP = fog.HP = wing.HP = wing2.HP = 0;
			Assert.True(h.Until(() => { for(int i = 0; i < st.mobList.getMobNum(); i++) if(st.mobList.getMob(i) == guard || st.mobList.getMob(i) == fog || st.mobList.getMob(i) == wing || st.mobList.getMob(i) == wing2) return false; return true; }, 150), "altars still standing");
			Assert.Equal(ally.oriHP, ally.maxHP);
			Assert.Equal(foe.oriRG, foe.range);
			Assert.Equal(0, ally.flying);
		}
	}
}
