/*
 * Checks FriendInfo's status line: offline whenever not online, on master when online with an
 * empty room, and playing when online in a room.
 */
using Xunit;

public class FriendInfoTests
{
	class Friend : FriendInfo
	{
		public Friend(string id, bool online, string room) { UserId = id; IsOnline = online; Room = room; }
	}

	[Fact]
	public void StatusLineSaysOfflineOnMasterOrPlaying()
	{
		Assert.Equal("Ana\t is: offline", new Friend("Ana", false, "r1").ToString());
		Assert.Equal("Ana\t is: on master", new Friend("Ana", true, "").ToString());
		Assert.Equal("Ana\t is: playing", new Friend("Ana", true, "r1").ToString());
	}
}
