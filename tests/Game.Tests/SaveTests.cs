// Jobs 20 and 21: progress and settings kept over a restart (read back with no server, so
// nothing comes from the login), and the back key's save and quit.
using UnityHost;
using Xunit;

public class SaveTests
{
	// Job 20: the name (a Korean one: RMS used to write its character count as its byte count
	// and load it back cut), the daily gift's items and the options saved by their back button.
	[Fact]
	public void RestartKeepsKoreanNameItemsAndSettings()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu("가나다라마바사");
			int items = DataInfo.getInstance.getHaveItem(0);
			Assert.True(items > 0);
			h.Tap(850, 50);
			Assert.True(h.Until(() => h.State == 3 && h.Scene == 1, 60));
			h.Step(2);
			h.Tap(330, 120);
			h.Step(2);
			h.Tap(970, 20);
			Assert.True(h.Until(() => h.State == 2, 60));
			using(Harness again = new Harness(h.DeviceId, h.DataDir, noServer: true)) {
				Assert.True(again.Until(() => again.State == 1 && again.Scene > 0, 150));
				Assert.Equal("가나다라마바사", Harness.App.strUserName);
				Assert.Equal(items, DataInfo.getInstance.getHaveItem(0));
				Assert.True(DataInfo.getInstance.m_bIdInput);
				Assert.False(OptionInfo.getInstance.IsEffectOn());
			}
		}
	}

	// Job 21: the Android back key saves (a setting the options save only on leaving) and quits.
	[Fact]
	public void BackKeySavesAndQuits()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			h.Tap(850, 50);
			Assert.True(h.Until(() => h.State == 3 && h.Scene == 1, 60));
			h.Step(2);
			h.Tap(130, 120);
			h.Step(2);
			Engine.Back();
			Assert.True(h.Until(() => Engine.Quit, 10));
			using(Harness again = new Harness(h.DeviceId, h.DataDir, noServer: true)) {
				Assert.True(again.Until(() => again.State == 1 && again.Scene > 0, 150));
				Assert.False(OptionInfo.getInstance.IsBgmOn());
			}
		}
	}
}
