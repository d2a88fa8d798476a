using System;

public class FriendInfo
{
    /// <summary>
    /// User's name or ID from parent Friend Info.
    /// </summary>
    [Obsolete("Use UserId.")]
    public string Name { get { return this.UserId; } }
    /// <summary>
    /// Set only from this assembly or subclasses. Name forwards here.
    /// </summary>
    public string UserId { get; protected internal set; }

    /// <summary>Whether the friend is currently online (as seen by your game server).</summary>
    public bool IsOnline { get; protected internal set; }

    /// <summary>If the friend isn't on your server, the room they have joined can be seen here (only in online rooms).</summary>
    /// <remarks>If this string is empty but isOnline is true, the friend is on your server.</remarks>
    public string Room { get; protected internal set; }

    /// <summary>Returns true if the friend is currently online and has a room.</summary>
    public bool IsInRoom
    {
        // Online with a null or empty Room counts as not in a room, so ToString reports "on
        // master".
        get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); }
    }

    /// <summary>Returns the name of the friend and if online and in a room, it also returns the room name.</summary>
    public override string ToString()
    {
        return string.Format("{0}\t is: {1}", this.UserId, this.IsOnline ? (this.IsInRoom ? "playing" : "on master") : "offline");
    }
}
