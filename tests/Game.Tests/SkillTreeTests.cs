// Job 6: the skill tree (state 53), and the rules it rests on.
using Xunit;

public class SkillTreeTests
{
	// Main menu → bt_skill → the skill tree.
	internal static void ToSkillTree(Harness h)
	{
		h.ToMainMenu();
		Assert.True(h.Until(() => { if(h.State == 2) h.Tap(70, 50); return h.State == 53 && h.Scene == 1; }, 150), "no skill tree");
		h.Step(10);
		// A new player first sees two tutorial pages; each tap turns one.
		for(int i = 0; i < 3 && h.Shows("sprite 40/t"); i++) Tap(h, 512, 300);
	}

	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(5);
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
