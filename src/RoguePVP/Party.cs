/*
 * Tracks one side's state in a PVP battle: whose turn it is, its formation, the HP total behind
 * its gauge, and a set of counters held in ObscuredInt. The party keeps no member list of its own.
 * Each query reads the members again from PVPEngine.characters by partyNo, so results follow the
 * characters' current state. SetTurnFirst has to run before GetHitPointRate, because it fills
 * totalHitPoint. Most countup methods stop at int.MaxValue, but countupProperty is staged and
 * takes effect only when updateProperty copies it over. UseItem sends consumed items either to
 * member stats or to shared PVP singletons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RogueLib;
using Gu;
using CodeStage.AntiCheat.ObscuredTypes;	// チート対策のための型

namespace RoguePVP
{
public class Party
{
	public int partyNo { get; private set; }
	public int nowCharacterNo { get; private set; }
	public List<int> partySoulNo;		// ソウル情報(no) キャラに装備したソウル
	/// <summary>
	/// Sum of the members' maxHitPoint, taken by SetTurnFirst. GetHitPointRate divides by it, and
	/// it stays fixed until SetTurnFirst runs again.
	/// </summary>
	public int totalHitPoint { get; private set; }
	public FORMATION.TYPE formation { get; private set; }	// 立ち位置

	ObscuredInt _countSkill3 = 0;
	public int countSkill3 { get { return _countSkill3; } set { _countSkill3 = value; } }
	/// <summary>
	/// Adds one unless the counter already equals int.MaxValue, so it never wraps to a negative
	/// value. Returns false when the counter is saturated. The other countup methods in this class
	/// follow the same rule, except countupProperty.
	/// </summary>
	public bool countupSkill3()
	{
		if (_countSkill3 != int.MaxValue)
		{
			_countSkill3 += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countSkill5 = 0;
	public int countSkill5 { get { return _countSkill5; } set { _countSkill5 = value; } }
	public bool countupSkill5()
	{
		if (_countSkill5 != int.MaxValue)
		{
			_countSkill5 += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countSkill8 = 0;
	public int countSkill8 { get { return _countSkill8; } set { _countSkill8 = value; } }
	public bool countupSkill8()
	{
		if (_countSkill8 != int.MaxValue)
		{
			_countSkill8 += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countProperty = 0;
	ObscuredInt _countPropertyNew = 0;
	public int countProperty { get { return _countProperty; } set { _countProperty = value; } }
	/// <summary>
	/// Staged: writes the incremented value into _countPropertyNew and leaves countProperty
	/// unchanged until updateProperty runs. It always starts from _countProperty, so several calls
	/// before one update still add only 1, e.g. 3 becomes 4 however many times it is called.
	/// </summary>
	public bool countupProperty()
	{
		if (_countProperty != int.MaxValue)
		{
			_countPropertyNew = _countProperty + 1;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Commits whatever _countPropertyNew holds, so a value set through the countProperty setter is
	/// replaced by the last staged value.
	/// </summary>
	public void updateProperty()
	{
		_countProperty = _countPropertyNew;
	}

	ObscuredInt _countTurn5 = 0;
	public int countTurn5 { get { return _countTurn5; } set { _countTurn5 = value; } }
	public bool countupTurn5()
	{
		if (_countTurn5 != int.MaxValue)
		{
			_countTurn5 += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countTurn10 = 0;
	public int countTurn10 { get { return _countTurn10; } set { _countTurn10 = value; } }
	public bool countupTurn10()
	{
		if (_countTurn10 != int.MaxValue)
		{
			_countTurn10 += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countMaxHitpoint = 0;
	public int countMaxHitpoint { get { return _countMaxHitpoint; } set { _countMaxHitpoint = value; } }
	/// <summary>
	/// Keeps the highest value ever passed in and returns true only when that value rises.
	/// GetTotalHitPointNow passes current HP and GetTotalMaxHitPoint passes max HP, so the stored
	/// value is the peak across both kinds of call.
	/// </summary>
	public bool updatedMaxHitPoint(int val)
	{
		if (_countMaxHitpoint < val)
		{
			_countMaxHitpoint = val;
			return true;
		}
		return false;
	}
	ObscuredInt _countWinTurn8 = 0;
	public int countWinTurn8 { get { return _countWinTurn8; } set { _countWinTurn8 = value; } }
	public bool countupWinTurn8()
	{
		if (_countWinTurn8 != int.MaxValue)
		{
			_countWinTurn8 += 1;
			return true;
		}
		return false;
	}

	ObscuredInt _countNoDead = 0;
	public int countNoDead { get { return _countNoDead; } set { _countNoDead = value; } }
	public bool countupNoDead()
	{
		if (_countNoDead != int.MaxValue)
		{
			_countNoDead += 1;
			return true;
		}
		return false;
	}
	ObscuredInt _countNoDamage = 0;
	public int countNoDamage { get { return _countNoDamage; } set { _countNoDamage = value; } }
	public bool countupNoDamage()
	{
		if (_countNoDamage != int.MaxValue)
		{
			_countNoDamage += 1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sums the BraveGuage of each member's fang; an empty party gives 0.
	/// </summary>
	public int brave
	{
		get
		{
			int brave = 0;
			List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				brave += ch.enemyClass.pvpData.fang.BraveGuage;
			}
			return brave;
		}
	}

	/// <summary>
	/// Highest fang Rarity among the members; 0 when the party is empty or no rarity is above 0.
	/// </summary>
	public int maxRarity
	{
		get
		{
			int maxRarity = 0;
			List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				// レア度最大
				if (maxRarity < ch.enemyClass.pvpData.fang.Rarity)
				{
					maxRarity = ch.enemyClass.pvpData.fang.Rarity;
				}
			}
			return maxRarity;
		}
	}
	public int cost
	{
		get
		{
			int cost = 0;
			List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				// コスト
				cost += ch.cost;
			}
			return cost;
		}
	}
	/// <summary>
	/// Groups the fangs by Property, in first-seen order, and keeps the largest group. A later
	/// group that ties the current best resets the answer to NONE, while a later, strictly larger
	/// group replaces it. E.g. A,A,B,B gives NONE, but A,B,C,C gives C's element, because C's count
	/// of 2 beats the tie at 1. An empty party gives NONE.
	/// </summary>
	public RogueLib.ELEMENT.TYPE elementType
	{
		// パーティの所属が最も多い属性を返す
		get
		{
			List<MonsterFang> fangs = new List<MonsterFang>();
			
			var characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				fangs.Add(ch.enemyClass.pvpData.fang);
			}

			var allProperty = fangs.Select(f => f.Property).GroupBy(p => p);
			int countMax = 0;
			RogueLib.ELEMENT.TYPE elementType = RogueLib.ELEMENT.TYPE.NONE;
			foreach (var property in allProperty)
			{
				if (property.Count() > countMax)
				{
					countMax = property.Count();
					elementType = RogueLib.ELEMENT.Element.GetType(property.Key);
				}
				else if (property.Count() == countMax)
				{
					// 同じ数なら
					countMax = property.Count();
					elementType = RogueLib.ELEMENT.TYPE.NONE;
				}
			}
			return elementType;
		}
	}

	/// <summary>
	/// True if any member's fang has this CardId.
	/// </summary>
	public bool IsFangCardId(int cardId)
	{
		var characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{				
			if (ch.enemyClass.pvpData.fang.CardId == cardId)
			{
				return true;
			}
		}
		return false;
	}
	ObscuredInt _countSkillFinished = 0;
	public int countSkillFinished { get { return _countSkillFinished; } set { _countSkillFinished = value; } }
	public bool _countupSkillFinished()
	{
		if (_countSkillFinished != int.MaxValue)
		{
			_countSkillFinished += 1;
			return true;
		}
		return false;
	}
	ObscuredBool _isKilledBoss = false;
	public bool IsKilledBoss { get { return _isKilledBoss; } set { _isKilledBoss = value; } }
	ObscuredInt _countUseAssistSkill = 0;
	public int countUseAssistSkill { get { return _countUseAssistSkill; } set { _countUseAssistSkill = value; } }
	public bool countupUseAssistSkill()
	{
		if (_countUseAssistSkill != int.MaxValue)
		{
			_countUseAssistSkill += 1;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns 1 when every member's fang shares one Property, otherwise 0. An empty party forms no
	/// groups and returns 0. This checks fang Property, whereas SetFormation compares
	/// enemyClass.GetElement.
	/// </summary>
	public int IsSameProperty
	{
		get
		{
			List<MonsterFang> fangs = new List<MonsterFang>();
			
			var characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				fangs.Add(ch.enemyClass.pvpData.fang);
			}

			var allProperty = fangs.Select(f => f.Property).GroupBy(p => p);
			if (allProperty.Count() == 1)
			{
				return 1;
			}
			return 0;
		}
	}
	/// <summary>
	/// Returns 1 only when no member is dead and each member is at full HP. The first dead or
	/// damaged member returns 0 at once, and an empty party returns 1.
	/// </summary>
	public int IsMaxHitPoint
	{
		get
		{
			var characters = PVPEngine.characters.FindInParty(partyNo);
			foreach (Character ch in characters)
			{				
				if (ch.enemyClass.IsDead)
				{
					return 0;
				}
				if (ch.enemyClass.hitPoint < ch.enemyClass.maxHitPoint)
				{
					return 0;
				}
			}
			return 1;
		}
	}

	/// <summary>
	/// Leaves partyNo at 0 and partySoulNo null; only Party(int) creates the soul list.
	/// </summary>
	public Party()
	{
	}
	public Party(int partyIndex)
	{
		partyNo = partyIndex;
		totalHitPoint = 0;
		partySoulNo = new List<int>();
		_countSkill3 = 0;
		_countSkill5 = 0;
		_countSkill8 = 0;
		_countProperty = 0;
		_countPropertyNew = 0;
		_countTurn5 = 0;
		_countTurn10 = 0;
		_countMaxHitpoint = 0;
		_countWinTurn8 = 0;
		_countNoDead = 0;
		_countNoDamage = 0;
		_countSkillFinished = 0;
		_isKilledBoss = false;
		_countUseAssistSkill = 0;
	}
	/// <summary>
	/// Records the formation, then counts the party as single-element when every member's
	/// GetElement matches the first member's. characters[0] requires at least one member. The bonus
	/// goes through countupProperty, so it shows in countProperty only after updateProperty.
	/// </summary>
	public void SetFormation(FORMATION.TYPE type)
	{
		formation = type;

		var characters = PVPEngine.characters.FindInParty(partyNo);
		RogueLib.ELEMENT.TYPE first = characters[0].enemyClass.GetElement();
		bool isNoneUnity = false;
		foreach (Character ch in characters)
		{
			if (first != ch.enemyClass.GetElement())
			{
				isNoneUnity = true;
				break;
			}
		}
		// 同属性ボーナスの判定
		if (isNoneUnity == false)
		{
			countupProperty();
		}
	}
	
	/// <summary>
	/// Resets totalHitPoint to the sum of every member's maxHitPoint and gives the first turn to
	/// the lowest enemyNo, e.g. members 7, 3, 5 give nowCharacterNo 3. With an empty party,
	/// datas[0] throws.
	/// </summary>
	public void SetTurnFirst()
	{
		var characters = PVPEngine.characters.FindInParty(partyNo);

		totalHitPoint = 0;
		foreach (Character ch in characters)
		{
			totalHitPoint += ch.enemyClass.maxHitPoint;
		}

		// IDが若い順
		Character[] datas = characters.OrderBy(dt => dt.enemyNo).ToArray();
		nowCharacterNo = datas[0].enemyNo;
	}

	// 生きてる中でランダムなターンを選択
	public void SetTurnRandom()
	{
		// Only living members can receive the turn; when none is alive, the turn is set to 0.
		List<Character> characters = PVPEngine.characters.FindAliveInParty(partyNo);
		if (characters.Count == 0)
		{
			nowCharacterNo = 0;
			return;
		}

		Character ch = RogueDataManager.Random.Lots(ref characters);
		nowCharacterNo = ch.enemyNo;
	}

	/// <summary>
	/// Gives the turn to enemyNo only if that character belongs to this party. Otherwise it clears
	/// the turn to 0 and returns false. Partys.NextCharacterEnemyNo calls this on each party, so
	/// parties that do not own enemyNo end with a turn of 0.
	/// </summary>
	public bool SetTurnEnemyNo(int enemyNo)
	{
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{
			if (ch.enemyNo == enemyNo)
			{
				nowCharacterNo = enemyNo;
				return true;
			}
		}
		nowCharacterNo = 0;
		return false;
	}

	/// <summary>
	/// Runs the current character's Update only when that character exists and is alive. A dead
	/// character's turn does nothing until the turn moves on.
	/// </summary>
	public void Update()
	{
		Character ch = PVPEngine.characters.Get(nowCharacterNo);
		if (ch != null)
		{
			if (ch.enemyClass.IsDead == false)
			{
				ch.Update();
			}
		}
	}

	/// <summary>
	/// True only when the party has exactly five members.
	/// </summary>
	public bool IsMaxMember()
	{
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		return characters.Count == 5 ? true : false;
	}

	public bool IsNoDead()
	{
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{
			if (ch.enemyClass.IsDead)
			{
				return false;
			}
		}
		return true;
	}

	//============================================
	// HPゲージ割合のため総HP
	//============================================
	public float GetHitPointRate()
	{
		// Percentage from 0 to 100 of current HP against the total taken by SetTurnFirst, e.g. 450
		// of 600 gives 75. A current total of 0 returns 0 directly.
		int nowHitPoint = GetTotalHitPointNow();
		float rate = nowHitPoint == 0 ? 0.0f : ((float)nowHitPoint / (float)totalHitPoint * 100f);
		return rate;
	}

	//============================================
	// 合計残りHP
	//============================================
	public int GetTotalHitPointNow()
	{
		// Also passes the current total to updatedMaxHitPoint, so each call can raise
		// countMaxHitpoint.
		int hitPoint, maxHitPoint;
		CalcHitPoint("GetTotalHitPointNow", out maxHitPoint, out hitPoint);
		updatedMaxHitPoint(hitPoint);
		return hitPoint;
	}

	//============================================
	// 合計最大HP
	//============================================
	public int GetTotalMaxHitPoint()
	{
		int hitPoint, maxHitPoint;
		CalcHitPoint("GetTotalMaxHitPoint", out maxHitPoint, out hitPoint);
		// Sums maxHitPoint over members that are not split children and passes that sum to
		// updatedMaxHitPoint.
		updatedMaxHitPoint(maxHitPoint);
		return maxHitPoint;
	}

	//============================================
	// 合計最大HP
	//============================================
	void CalcHitPoint(string name, out int maxHitPoint, out int hitPoint, int exclude_no = -1)
	{
		// Members matching exclude_no and split children add to neither sum. With the default
		// exclude_no of -1, current HP comes from enemyClass.hitPoint. Otherwise, current HP for
		// the remaining members comes from the EnemyManager at their enemyNo in enemyObjectArray.
		hitPoint = 0;
		maxHitPoint = 0;
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(name + " partyNo:" + partyNo);


		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{
			if (ch.enemyNo == exclude_no)
			{
				continue;
			}
			if (ch.enemyClass.IsSplitChild())
			{
				sb.AppendLine("enemyNo:" + ch.enemyClass.enemyNo + " IsSplitChild");
				continue;
			}

			maxHitPoint += ch.enemyClass.maxHitPoint;
			if (exclude_no == -1)
			{
				hitPoint += ch.enemyClass.hitPoint;
			}
			else
			{
				// PVPManagerのdemoEnemyから
				// その時点でたおされていなかったらキャラの最新のHPを取得
				hitPoint += PVPManager.GetPVPInstance().enemyObjectArray[ch.enemyNo].GetComponent<EnemyManager>().GetDemoLastHp();
			}
			sb.AppendLine("enemyNo:" + ch.enemyClass.enemyNo + " " + ch.enemyClass.hitPoint + "/" + ch.enemyClass.maxHitPoint);
		}
		sb.AppendLine("total:" + partyNo + " " + hitPoint + "/" + maxHitPoint);
	}
	/// <summary>
	/// Total current HP with one member left out of both sums; the other members report their demo
	/// HP.
	/// </summary>
	public int GetTotalHitPointNowExclude(int exclude_no)
	{
		int hitPoint, maxHitPoint;
		CalcHitPoint("GetTotalHitPointNow", out maxHitPoint, out hitPoint, exclude_no);
		updatedMaxHitPoint(hitPoint);
		return hitPoint;
	}


	//============================================
	// パーティの中でヨウ日した人のフアンID
	//============================================
	public long GetMvpFangId()
	{
		// Picks the living member with a non-null fang and the highest yoDamage. Starting from
		// long.MinValue lets even negative damage qualify, and on a tie the earlier member is
		// kept. Returns 0 when no member qualifies.
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		long mvpFangId = 0;
		long mvpDamage = long.MinValue;
		foreach (Character ch in characters)
		{
			if (Configure.GetBool("Game.DebugPvp.Point", false))
			{
				Debug.Log("fangId:" + ch.fang.Id + " yoDamage:" + ch.enemyClass.pvpData.yoDamage + " dead:" + ch.enemyClass.IsDead);
			}

			// yoダメージが最大の味方を取得
			if (ch.fang != null && ch.enemyClass.IsDead == false && mvpDamage < ch.enemyClass.pvpData.yoDamage)
			{
				mvpFangId = ch.fang.Id;
				mvpDamage = ch.enemyClass.pvpData.yoDamage;
			}
		}
		return mvpFangId;
	}


	//============================================
	public void SetFirstMoveCharacter(List<int> sequentialCharacterList)
	{
		// 戦闘順に指定されたキャラクターがいれば最初はそのキャラ
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		// Walks the order list and gives the turn to the first enemyNo that belongs to this party.
		// If none does, nowCharacterNo keeps its previous value.
		foreach (int enemyNo in sequentialCharacterList)
		{
			Character ch = characters.Find(dt => dt.enemyNo == enemyNo);
			if (ch != null)
			{
				nowCharacterNo = enemyNo;
				return;
			}
		}
	}

	//============================================
	// アイテム使用
	//============================================
	public void UseItem(UserData.StackItem item)
	{
		// Dispatches on item.Special, and an unrecognised string does nothing. Only the assist
		// case scales Param, by 100, e.g. Param 3 adds 300 to the gauge.
		switch (item.Special)
		{
			case "heal":
				UseItem_Heal(item.Param);
				break;
			case "attack":
				UseItem_Attack(item.Param);
				break;
			case "defense":
				UseItem_Defense(item.Param);
				break;
			case "resurrect":
				UseItem__Resurrect(item.Param);
				break;
			case "assist":
				UseItem__Assist(item.Param * 100);
				break;
			case "overkill":
				UseItem__Overkill(item.Param);
				break;
		}
	}


	// 指定の量の%回復
	void UseItem_Heal(int val)
	{
		// Adds a percentage of each living member's max HP, from CalcPercent, then clamps the
		// result to max HP.
		List<Character> characters = PVPEngine.characters.FindAliveInParty(partyNo);
		foreach (Character ch in characters)
		{
			if (ch.enemyClass.IsDead == false)
			{
				Debug.Log(RogueLib.Calculation.CalcPercent(ch.enemyClass.maxHitPoint, val));
				ch.enemyClass.hitPoint += RogueLib.Calculation.CalcPercent(ch.enemyClass.maxHitPoint, val);
				if (ch.enemyClass.hitPoint > ch.enemyClass.maxHitPoint)
				{
					ch.enemyClass.hitPoint = ch.enemyClass.maxHitPoint;
				}
			}
		}
	}

	// 攻撃力アップ
	void UseItem_Attack(int val)
	{
		// Raises attack by a percentage of its current value, so repeated uses compound. The new
		// value is then reported to PVPManagerParam under the fang Id.
		List<Character> characters = PVPEngine.characters.FindAliveInParty(partyNo);
		foreach (Character ch in characters)
		{
			ch.enemyClass.attack += RogueLib.Calculation.CalcPercent(ch.enemyClass.attack, val);
			RenriRia.CS.Singleton<PVPManagerParam>.Instance.BoostAttack(ch.enemyClass.pvpData.fang.Id, ch.enemyClass.attack);
		}
	}

	// 防御力アップ
	void UseItem_Defense(int val)
	{
		// Works the same way as the attack item, but for defense.
		List<Character> characters = PVPEngine.characters.FindAliveInParty(partyNo);
		foreach (Character ch in characters)
		{
			ch.enemyClass.defense += RogueLib.Calculation.CalcPercent(ch.enemyClass.defense, val);
			RenriRia.CS.Singleton<PVPManagerParam>.Instance.BoostDefense(ch.enemyClass.pvpData.fang.Id, ch.enemyClass.defense);
		}
	}

	// 復帰
	void UseItem__Resurrect(int val)
	{
		// Sets every member, dead ones included, to full HP.
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{
			ch.enemyClass.hitPoint = ch.enemyClass.maxHitPoint;
		}
	}
	// ゲージ加算
	void UseItem__Assist(int val)
	{
		// The gauge is capped at 1200 after the addition, e.g. 1000 + 500 stores 1200.
		RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.AssistGauge += val;
		if (RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.AssistGauge > 1200)
		{
			RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.AssistGauge = 1200;
		}
	}
	// 加算オーバーキル
	void UseItem__Overkill(int val)
	{
		// Adds to UsedCandy on the shared PVPEngine instance rather than to this party.
		RogueLib.PVPEngine.Instance.UsedCandy += val;
	}

	/// <summary>
	/// A header with partyNo, turn and HP total, followed by one line per member.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(string.Format("[partyNo={0}, nowCharacterNo={1}, totalHitPoint={2}] ", partyNo, nowCharacterNo, totalHitPoint));

		// キャラ情報
		List<Character> characters = PVPEngine.characters.FindInParty(partyNo);
		foreach (Character ch in characters)
		{
			sb.AppendLine(ch.ToString());
		}
		return sb.ToString();
	}
}
} // end namespace
