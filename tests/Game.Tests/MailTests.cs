// Job 11, mail: gifts the server puts in the player's box, accepted on the mail screen.
using System;
using Xunit;

public class MailTests
{
	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(3);
	}

	// Two mails sent on the server: accepting each grants its gift (elroro, items) and takes it
	// out of the box, on the server and in the list. A release counts only on the Accept pressed.
	[Fact]
	public void AcceptedMailGrantsGiftAndLeavesTheBox()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			Assert.True(h.Server.SendMail(MainApp.my.RID, 5, 700, "admin", "gold gift"));
			Assert.True(h.Server.SendMail(MainApp.my.RID, 2, 4, "admin", "stones"));
			long gold = DataInfo.getInstance.getElroro();
			int items = DataInfo.getInstance.getHaveItem(2);
			Tap(h, 660, 60);
			Assert.True(h.Until(() => h.State == 60 && h.Shows("text \"gold gift\" 453,154"), 90), h.Screen);
			// Pressed on the second mail's Accept and released on the first's: neither is taken.
			h.Drag(748, 236, 748, 180);
			h.Step(10);
			Assert.True(h.Shows("gold gift") && h.Shows("stones"), h.Screen);
			Tap(h, 748, 180);
			Assert.True(h.Until(() => h.Scene == 1 && h.Shows("text \"stones\" 453,154") && !h.Shows("gold gift"), 90), h.Screen);
			Tap(h, 748, 180);
			Assert.True(h.Until(() => h.Scene == 1 && !h.Shows("stones"), 90), h.Screen);
			Assert.Equal(gold + 700, DataInfo.getInstance.getElroro());
			Assert.Equal(items + 4, DataInfo.getInstance.getHaveItem(2));
			GameServer.Account a = GameServer.Store.Load(h.ServerDir).ByDevice(h.DeviceId);
			Assert.Empty(a.Mails);
			Assert.Equal(gold + 700, a.Gold);
		}
	}
}
