namespace Master
{
    /// <summary>
    /// Plain record: every field is public and starts at its language default.
    /// </summary>
    public class FriendInfo
    {
        public int Id;
        public FriendStatus Status;
        public MonsterFang[] Fangs;
    }
}
