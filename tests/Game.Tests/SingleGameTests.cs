// Job 5: a single-player stage (world map 55 → stage deck 56 → battle 20), and the battle slips of
// issue 8. Battles run in real time.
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

	// Main menu → world map → stage n's deck, its two tutorial pages turned.
	internal static void ToDeck(Harness h, int n = 0)
	{
		h.ToMainMenu();
		Go(h, 760, 380, 55);
		h.Step(20);
		Go(h, 55 + n % 13 * 76, 125 + n / 13 * 100, 56);
		for(int i = 0; i < 3 && h.Shows("sprite 40/t"); i++) h.Tap(500, 200);
	}

	// The deck's start → the battle, running.
	internal static void Start(Harness h)
	{
		Go(h, 740, 480, 20);
		Assert.True(h.Until(() => Game != null && Game.nShot == 2, 150), "no battle");
	}

	internal static void StartStage(Harness h, int n = 0)
	{
		ToDeck(h, n);
		Start(h);
	}

	// Taps every stone and coin on screen.
	static void Collect(Harness h)
	{
		foreach(Stone s in Game.stage.stoneList) {
			if(s != null && s.y > 0 && s.y < 560) h.Tap(s.x + 10, s.y + 20);
		}
	}

	static long Elroro { get { return DataInfo.getInstance.getElroro(); } }

	// Stage 1 won: three stars in time, 100 elroro a star, the stars saved, the next stage opened
	// on the map; and the reward is in the save the game loads back.
	[Fact]
	public void StageWon()
	{
		using(Harness h = new Harness()) {
			StartStage(h);
			long before = Elroro;
			for(int i = 0; i < 200 && Game.nShot == 2; i++) {
				Collect(h);
				h.Tap(50, 110);		// the first skill, Militia
				h.Tap(480, 330);	// cast it on lane 0
				h.Step(6);
			}
			Assert.Equal(3, Game.nShot);
			h.Step(40);
			Go(h, 512, 300, 55);
			Assert.Equal(3, DataInfo.getInstance.stageClearValue[0, 0]);
			Assert.True(Elroro >= before + 300, "reward " + (Elroro - before));
			Assert.True(h.Until(() => h.Shows("sprite 32/stage_star0 96,90"), 60), "stage 2 not opened:\n" + h.Screen);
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
}
