/*
 * Holds the parties for each side of a PVP match and passes turn, placement and end-of-game
 * queries to the matching Party. Nearly every query reads party1list. party2list is only filled by
 * Add2, read by Get2 and copied by FindCoverParty. A party's formation is set first, and SetParty
 * then places its characters on the map's enemy points, either at random or by a fixed slot
 * number. The turn methods skip parties whose partyNo is 10 or more.
 */
using System;
using System.Text;
using System.Collections.Generic;
using RogueLib;
using RenriRia.CS;

namespace RoguePVP
{
public class Partys
{
	private const int MAX_PLAYER = 5;

	public List<Party> party1list { get; private set; }
	public List<Party> party2list { get; private set; }

	//============================================
public Partys()
{
	party1list = new List<Party>(); // 攻め10人
	party2list = new List<Party>(); // 守り10人
	Initialze();
}

	//============================================
public void Initialze()
{
	party1list.Clear();
	party2list.Clear();
}

	//============================================
// パーティ追加
public Party Add1(int partyNo)
{
	Party party = Get1(partyNo);
	if (party == null)
	{
		// Refuses only when the list already holds more than MAX_PLAYER, so a sixth party is still
		// accepted.
		if (party1list.Count > Partys.MAX_PLAYER)
		{
			UnityEngine.Debug.Log("PARTY MAX");
			return null;
		}

		party = new Party(partyNo);
		party1list.Add(party);

		return party;
	}

	return party;
}

public Party Add2(int partyNo)
{
	Party party = Get2(partyNo);
	if (party == null)
	{
		if (party2list.Count > Partys.MAX_PLAYER)
		{
			UnityEngine.Debug.Log("PARTY MAX");
			return null;
		}

		party = new Party(partyNo);
		party2list.Add(party);

		return party;
	}

	return party;
}

/// <summary>
/// Both Remove overloads change only party1list.
/// </summary>
public void Remove(Party obj)
{
	party1list.Remove(obj);
}
public void Remove(int partyNo)
{
	party1list.RemoveAll(dt => dt.partyNo == partyNo);
}

public Party Get1(int partyNo)
{
	return party1list.Find(dt => dt.partyNo == partyNo);
}
public Party Get2(int partyNo)
{
	return party2list.Find(dt => dt.partyNo == partyNo);
}

// 立ち位置設定
public void SetFormation(int partyNo, FORMATION.TYPE type)
{
	Party party = Get1(partyNo);
	if (party != null)
	{
		party.SetFormation(type);
	}
}

/// <summary>
/// A null party counts as success. A formation other than RANDOM or FIXNUMBER returns false without
/// placing anyone.
/// </summary>
public bool SetParty(Party party)
{
	if (party == null)
	{
		// 誰もいない場合の防御
		return true;
	}

	if (party.formation == FORMATION.TYPE.RANDOM)
	{
		return SetStageRandom(PVPEngine.characters.FindInParty(party.partyNo));
	}

	if (party.formation == FORMATION.TYPE.FIXNUMBER)
	{
		return SetStageFixNumber(PVPEngine.characters.FindInParty(party.partyNo));
	}

	return false;
}

// ステージに配置
bool SetStageRandom(List<Character> characters)
{
	List<POINTINT> pointlist = PVPEngine.mapManager.enemyPointDictList[1];
	if (pointlist.Count == 0)
	{
		UnityEngine.Debug.Log("not found Stage Enemy Point");
		return false;
	}

	// If any point has Value 2, each character may take only points whose Value equals its
	// partyNo.
	bool hasBraveAttackKakutei = false;
	foreach (POINTINT p in pointlist)
	{
		if (p.Value == 2)
		{
			hasBraveAttackKakutei = true;
		}
	}

	int loopCount;
	foreach (Character c in characters)
	{
		// Each character gets 100 draws, and a draw rejected by party value or by IsMovableEnemy
		// uses one. Running out returns false, and characters placed earlier keep their positions.
		loopCount = 100;
		while (true)
		{
			if (loopCount == 0)
			{
				UnityEngine.Debug.Log("配置位置が不足している可能性あり:" + pointlist.Count + " " + characters.Count + " " + hasBraveAttackKakutei);
				return false;
			}

			POINTINT p = RogueDataManager.Random.Lots(ref pointlist);
			if (hasBraveAttackKakutei && p.Value != c.partyNo)
			{
				--loopCount;
				continue;
			}

			if (PVPEngine.mapManager.IsMovableEnemy(c.enemyClass, p))
			{
				PVPEngine.enemyManager.SetPosition(c.enemyNo, p);
				break;
			}
			else
			{
				--loopCount;
			}
		}
	}

	return true;
}
	//============================================
bool SetStageFixNumber(List<Character> characters)
{
	List<POINTINT> pointlist = PVPEngine.mapManager.enemyPointDictList[1];
	if (pointlist.Count == 0)
	{
		UnityEngine.Debug.Log("not found Stage Enemy Point");
		return false;
	}
	
	for (int i=0; i<characters.Count; i++)
	{
		if (characters[i].enemyNo == 0)
		{
			continue;
		}

		// The slot value is partyNo*10 + index + 1, e.g. the third member (i=2) of party 1 looks
		// for 13. A member with enemyNo 0, with no matching point or not movable there is skipped,
		// and the method still returns true.
		int valNo = characters[i].partyNo * 10 + i + 1;
		POINTINT p = pointlist.Find(dt => dt.Value == valNo);
		if (p == null)
		{
			continue;
		}

		if (PVPEngine.mapManager.IsMovableEnemy(characters[i].enemyClass, p))
		{
			PVPEngine.enemyManager.SetPosition(characters[i].enemyNo, p);
		}
	}

	return true;
}


public bool IsGameEnd()
{
	// 片方のパーティメンバーが0になったらシーン切り替え
	foreach(Party party in party1list)
	{
		// Any party in party1list with 0 current HP ends the game; GetTotalHitPointNow also
		// updates that party's countMaxHitpoint.
		if (party.GetTotalHitPointNow() == 0)
		{
			return true;
		}
	}

	return false;
}

public List<Party> FindAllParty()
{
	// Returns a new list, so adding to or removing from it leaves party1list unchanged.
	return new List<Party>(party1list);
}
public List<Party> FindCoverParty()
{
	return new List<Party>(party2list);
}

public List<Party> FindActiveParty()
{
	return party1list.FindAll(dt => dt.GetTotalHitPointNow() != 0);
}


public void SetTurnFirst()
{
	for (int i=0; i<party1list.Count; i++)
	{
		if (party1list[i].partyNo >= 10)
		{
			// 挑戦者以外はdemoEnemyから変更しない
			continue;
		}

		party1list[i].SetTurnFirst();
	}
}

public void SetTurnRandom()
{
	for (int i=0; i<party1list.Count; i++)
	{
		if (party1list[i].partyNo >= 10)
		{
			// 挑戦者以外はdemoEnemyから変更しない
			continue;
		}

		party1list[i].SetTurnRandom();
	}
}

/// <summary>
/// Each eligible party calls SetTurnEnemyNo, so every party except the owner ends with a turn of 0.
/// Returns the owner's partyNo, or 0 when no party owns enemyNo.
/// </summary>
public int NextCharacterEnemyNo(int enemyNo)
{
	int nextPartyNo = 0;
	for (int i=0; i<party1list.Count; i++)
	{
		if (party1list[i].partyNo >= 10)
		{
			// 挑戦者以外はdemoEnemyから変更しない
			continue;
		}

		if (party1list[i].SetTurnEnemyNo(enemyNo))
		{
			nextPartyNo = party1list[i].partyNo;
		}
	}

	return nextPartyNo;
}

public void NextCharacterRandom(int partyNo)
{
	// The party has to exist; an unknown partyNo leaves party1 null.
	Party party1 = Get1(partyNo);
	party1.SetTurnRandom();
}

public int TurnCharacterNo(int partyNo)
{
	Party party = Get1(partyNo);
	if (party != null)
	{
		return party.nowCharacterNo;
	}
	return 0;
}


public int TurnChange(int partyNo)
{
	// Returns the first party in party1list with a different number, e.g. parties 1 and 2 with
	// partyNo 1 give 2. With no other party, party is null.
	Party party = party1list.Find(dt => dt.partyNo != partyNo);
	return party.partyNo;
}


//============================================
// HPゲージ割合のため総HP
//============================================
public float GetHitPointRate(int partyNo)
{
	// Requires the party to exist and its SetTurnFirst to have run.
	return Get1(partyNo).GetHitPointRate();
}


//============================================
// 所属パーティを返す
//============================================
public Party FromEnemy(int enemyNo)
{
	// Null when the enemy is unknown or its party is not in party1list.
	Character ch = PVPEngine.characters.Get(enemyNo);
	if (ch == null)
	{
		return null;
	}
	else
	{
		return Get1(ch.partyNo);
	}
}

	//============================================
public override string ToString()
{
	StringBuilder sb = new StringBuilder();
	foreach (Party party in party1list)
	{
		sb.AppendLine(party.ToString());
	}
	return sb.ToString();
}

} // end class
} // end namespace
