/*
 * Holds the result of a friend lot draw: one UserInfo per participant, the current user included,
 * with the emerald and stack item gained, and one FangInfo per fang won, naming its user, lot type
 * and whether it was the first draw for that friend.
 */
using System;
using System.Collections.Generic;

public class FriendLotResult
{
    public List<UserInfo> Users;
    public List<FangInfo> Fangs;

    //くじ引いた人達（自分を含む）の情報を格納したオブジェクトのリスト
    public class UserInfo
    {
        /// <summary>フレンドユーザ ID</summary>
        public int UserId;
        /// <summary>くじ引きで獲得した魔王水晶 エメラルド</summary>
        public int Emerald;
        /// <summary>くじ引きで手に入れた通貨</summary>
        public UserData.StackItem StackItem;
    }

    /// <summary>
    /// くじ引きで魔具を手にいれた場合のオブジェクト
    /// </summary>
    public class FangInfo
    {
        /// <summary>フレンドユーザ　ID</summary>
        public int UserId;
        /// <summary>くじの種別</summary>
        public int Type;
        public string DrawerName;
        /// <summary>それぞれのフレンドユーザに対する初回くじ引きの場合 true</summary>
        public bool IsFirstLot;
        /// <summary>獲得した魔具の情報</summary>
        public MonsterFang Fang;
    }
    
}
