/// <summary>
/// Record that links a user to a target user, with its own id and a lot count.
/// </summary>
public class Friendship
{
    public int      Id;
    public int      UserId;
    public int      TargetId;
    public int      FriendLotNum;
}
