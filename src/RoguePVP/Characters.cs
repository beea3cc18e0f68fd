/*
 * Holds every PvP Character in one list and answers queries over it: by slot, fang id, master id
 * or position, by party split into in-party members (outside false) and cover members (outside
 * true), and as lists of living opposing slots for targeting. It also builds turn orders from each
 * party's members in list order, with 0 filling a turn where a party has fewer members. FindAll
 * returns the live list itself, while the filtered queries return new lists.
 */
namespace RoguePVP {

	using System.Collections.Generic;
    using System.Linq;
    using RogueLib;

    public class Characters {
		public List<Character> characterlist{ get; private set; }

        public Characters() {
            this.characterlist = new List<Character>();
          
	
            Initialze();
        }

        public void Initialze() {
			characterlist.Clear ();
		}

		/// <summary>
		/// Creating the Character also generates its enemy slot. Insertion order here becomes
		/// member order in the turn builders below.
		/// </summary>
		public Character Add(MonsterFang fang, int partyNo, bool isOutside, bool isLeader) {
			Character character = new Character (fang, partyNo, isOutside, isLeader);
			characterlist.Add (character);
			return character;
		}
		/// <summary>
        /// 敵情報からキャラクターを取得する場合は、事前にチェックが必要
        /// </summary>
        /// <param name="enemyNo">敵情報ID</param>
        /// <returns></returns>
        public Character Get(int enemyNo) {
			// Returns null when no Character has that slot.
			return characterlist.Find ( dt => dt.enemyNo == enemyNo );
		}

		public int GetPartyNo(int enemyNo)
        {
			Character character = Get(enemyNo);
			if (null!=character)
			{
				return character.partyNo;
			}
			// 0 means the slot has no Character.
			return 0;
        }
        /// <summary>
        /// 敵情報からキャラクターを取得する場合は、事前にチェックが必要
        /// </summary>
        /// <returns></returns>
        public List<Character> FindAll() {
			return characterlist;
		}

		public List<Character> FindInParty(int partyNo) {
            return characterlist.FindAll( dt => dt.outside == false && dt.partyNo == partyNo );
		}

        public List<Character> FindInCoverParty(int partyNo)
        {
            return characterlist.FindAll(dt => dt.outside == true && dt.partyNo == partyNo);
        }

        public List<Character> FindAliveInParty( int partyNo ) {
			return characterlist.FindAll( dt => dt.outside == false && dt.partyNo == partyNo && dt.enemyClass.IsDead == false );
		}

        public List<Character> FindAliveInCoverParty(int partyNo)
        {
            return characterlist.FindAll(dt => dt.outside == true && dt.partyNo == partyNo && dt.enemyClass.IsDead == false);
        }


		/// <summary>
		/// Unlike FindAliveInParty, this includes cover members as well as in-party members, still
		/// only living ones.
		/// </summary>
		public List<Character> FindInPartyforDSoul(int partyNo)
		{
			return characterlist.FindAll(dt => dt.partyNo == partyNo && dt.enemyClass.IsDead == false);
		}
        

        /// <summary>
        /// 指定したfangIDを持つキャラ情報を取得する
        /// </summary>
        /// <param name="fangId">fangId</param>
        /// <returns></returns>
        public Character GetInFangId( long fangId ) {
			return characterlist.Find( dt => dt.fang.Id == fangId );
		}

        /// <summary>
        /// 指定したexcelIDを持つキャラ情報を取得する
        /// </summary>
        /// <param name="excelId">excelId</param>
        /// <returns></returns>
        public Character GetInExcelId(long excelId)
        {
            return characterlist.Find(dt => dt.enemyClass.ExcelData.Id == excelId);
        }


        /// <summary>
        /// 自分以外の生存するパーティメンバーを返す
        /// </summary>
        /// <returns></returns>
        public List<int> FindNotMyPartyAliveCharacter(int partyNo) {
             List<int> res = new List<int>();
            foreach ( var enemyClass in PVPEnemyManager.Instance.enemyClasses ) {
                if (enemyClass==null || enemyClass.IsDead) continue;
                var target = characterlist.Find(dt => dt.enemyNo == enemyClass.enemyNo);
                if (target!=null && (target.outside==true || target.partyNo==partyNo)) continue;
                res.Add( enemyClass.enemyNo );
            }
            return res;
        }

        /// <summary>
        /// 自分のパーティメンバー以外の敵を返す
        /// </summary>
        /// <param name="partyNo"></param>
        /// <returns></returns>
        public List<int> FindNotMyPartyAliveEnemy(int partyNo) {
            List<int> res = new List<int>();
            // Living in-party members of every other party. For partyNo 1 it also adds living
            // split adopted children from the enemy manager, skipping ones already listed.
            var possibleTargetList = characterlist.FindAll(dt => dt.outside == false && dt.partyNo != partyNo && dt.enemyClass.IsDead == false );
            foreach (var target in possibleTargetList)
            {
                res.Add(target.enemyNo);
            }
			if (partyNo == 1)   // 1:enemy  2:cover
            {
                var candidateList = PVPEnemyManager.Instance.FindAllEnemy().FindAll((RogueLib.EnemyClass e) => { return !e.IsDead && e.IsSplitAdoptedChild(); });
                foreach (var candidate in candidateList)
                {
                    if (!res.Contains(candidate.enemyNo))
                    {
                        res.Add(candidate.enemyNo);
                    }
                }
            }
            return res; 
		}

		public Character FindPosition( POINT position ) {
			return characterlist.Find( dt => dt.enemyClass.position.Equals( position ) && !dt.enemyClass.IsDead );
		}

		/// <summary>
		/// パーティ毎にG仕様のターン順を返す
		/// </summary>
		public List<int> RoundRobin( List<int> partys ) {
			Dictionary<int,List<Character>> dict = new Dictionary<int, List<Character>>();
			int maxMember = 0;
			foreach ( int partyNo in partys ) {
				dict.Add ( partyNo, FindInParty( partyNo ) );
				if ( maxMember < dict [partyNo].Count ) {
					maxMember = dict [partyNo].Count;
				}
			}
			List<int> order = new List<int>();
			for ( int j=0; j<maxMember; j++ ) {
				foreach ( KeyValuePair<int,List<Character>> kvp in dict ) {
					if ( j < kvp.Value.Count ) {
						order.Add ( kvp.Value[j].enemyNo );
					} else {
						order.Add ( 0 );	// ダミーでボール
					}
				}
			}
			return order;
		}

		/// <summary>
		/// パーティ毎にGランダム仕様のターン順を返す
		/// list1とlist2 に敵情報リストを返す
		/// </summary>
		public List<int> SequentialByEnemyNo( List<int> partys, out List<int> list1, out List<int> list2 ) {
			Dictionary<int,List<Character>> dict = new Dictionary<int, List<Character>>();
			int maxMember = 0;
			foreach ( int partyNo in partys ) {
				dict.Add ( partyNo, FindInParty( partyNo ) );
				if ( maxMember < dict [partyNo].Count ) {
					maxMember = dict [partyNo].Count;
				}
			}
			List<int> order = new List<int>();
			foreach (KeyValuePair<int, List<Character>> kvp in dict)
			{
				for (int j = 0; j < maxMember; j++)
				{
					if (j < kvp.Value.Count)
					{
						order.Add(kvp.Value[j].enemyNo);
					}
					else
					{
						order.Add(0);   // ダミーでボール
					}
				}
			}
			list1 = new List<int>();
			for ( int i=0; i<dict[1].Count; i++ ) {
				list1.Add ( dict[1][i].enemyNo );
			}
			list2 = new List<int>();
			for ( int i=0; i<dict[2].Count; i++ ) {
				list2.Add ( dict[2][i].enemyNo );
			}
			return order;
		}

		/// <summary>
		/// パーティ毎にGランダム仕様のターン順を返す
		/// list1とlist2 に敵情報リストを返す
		/// </summary>
		public List<int> SequentialByEnemyList( List<int> partys, out List<int> list1, out List<int> list2 ) {
			Dictionary<int,List<Character>> dict = new Dictionary<int, List<Character>>();
			int maxMember = 0;
			foreach ( int partyNo in partys ) {
				dict.Add ( partyNo, FindInParty( partyNo ) );
				if ( maxMember < dict [partyNo].Count ) {
					maxMember = dict [partyNo].Count;
				}
			}
			List<int> order = new List<int>();
			for ( int j=0; j<maxMember; j++ ) {
				foreach ( KeyValuePair<int,List<Character>> kvp in dict ) {
					if ( j < kvp.Value.Count ) {
						order.Add ( kvp.Value[j].enemyNo );
					} else {
						order.Add ( 0 );	// ダミーでボール
					}
				}
			}

			list1 = new List<int>();
			for ( int i=0; i<dict[1].Count; i++ ) {
				list1.Add ( dict[1][i].enemyNo );
			}
			list2 = new List<int>();
			for ( int i=0; i<dict[2].Count; i++ ) {
				list2.Add ( dict[2][i].enemyNo );
			}
			return order;
		}

		/// <summary>
		/// コスト重視でソーティングする
		/// パーティ毎にコストの低い順のターン順を返す
		/// </summary>
		public List<int> SequentialByCost( List<int> partys ) {
			List<int> order = new List<int> ();

			List<int> activePartyList = new List<int> ();
			foreach (var partyNo in partys) {
				activePartyList.Add (partyNo);
			}

			// パーティ毎にコスト順に並べ替える
			Dictionary<int,List<Character>> partyOrder = new Dictionary<int, List<Character>> ();
			Dictionary<int,int> dict = new Dictionary<int, int> ();
			foreach ( int partyNo in partys ) {
				List<Character> list = characterlist.FindAll ( dt => dt.partyNo == partyNo );
				var orderly = list.OrderBy (dt => dt.cost);
				partyOrder.Add (partyNo, orderly.ToList ());
				dict.Add (partyNo, 0);
			}
			while (true) {// 全員分終わるまで回転
				Dictionary<int ,int> nextDict = new Dictionary<int, int>();
				int minCost = int.MaxValue;
				foreach (var partyOrderList in partyOrder) {
					if (0 < partyOrderList.Value.Count) {
						nextDict.Add (partyOrderList.Key, partyOrderList.Value [0].cost);
						if (minCost > partyOrderList.Value [0].cost) {
							minCost = partyOrderList.Value [0].cost;
						}
					}
				}
				// The loop ends once every party list is empty, because no head then sets minCost.
				if (minCost == int.MaxValue) break;	// 終了

				//同じコストのキャラだけ抽出してターン順に
				foreach (int partyNo in activePartyList) {
					if (nextDict.ContainsKey(partyNo) && nextDict[partyNo]==minCost) {
						order.Add (partyOrder[partyNo][0].enemyNo);
						partyOrder [partyNo].RemoveAt (0);
					}
				}
			}

			return order;
		}
	}
}
