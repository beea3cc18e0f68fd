using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

/// <summary>
/// The user's armament box size and equip sets (武装セット): MAX_ARM_SET sets of a weapon (0)
/// and a shield (1), held as armament ids, 0 for an empty place.
/// </summary>
public class UserArmament
{
	public static readonly int MAX_ARM_SET = 5;
	public static readonly int ARM_SET_SIZE = 2;

	UserData user;
	long[][] equipArmIds;
	bool updated;

	public int ArmamentBox;

	int currentEquipArmSet;
	public int CurrentEquipArmSet {
		get { return currentEquipArmSet; }
		set {
			if (currentEquipArmSet == value) {
				return;
			}
			updated = true;
			currentEquipArmSet = value;
		}
	}

	/// <summary>From user/get_all: "armament_box", "equip_armaments" and "current_equip_arm_set".</summary>
	public UserArmament(UserData user, JToken json)
	{
		this.user = user;
		ArmamentBox = json.GetOrDefault<int>("armament_box", 0);
		currentEquipArmSet = json.GetOrDefault<int>("current_equip_arm_set", 0);
		var sets = json.GetOrDefault<long[][]>("equip_armaments", new long[0][]);
		equipArmIds = new long[MAX_ARM_SET][];
		for (int i = 0; i < MAX_ARM_SET; i++) {
			equipArmIds[i] = new long[ARM_SET_SIZE];
			if (i < sets.Length) {
				for (int j = 0; j < ARM_SET_SIZE && j < sets[i].Length; j++) {
					equipArmIds[i][j] = sets[i][j];
				}
			}
		}
	}

	/// <summary>The set's armaments; null where the place is empty or the armament is gone.</summary>
	public Armament[] GetArmamentSet(int index)
	{
		return equipArmIds[index].Select(id => id == 0 ? null : user.Armaments.Find(a => a.Id == id)).ToArray();
	}

	public Armament[] GetCurrentArmamentSet()
	{
		return GetArmamentSet(CurrentEquipArmSet);
	}

	/// <summary>Whether the armament is in any set.</summary>
	public bool IsEquip(Armament arm)
	{
		return arm != null && equipArmIds.Any(set => set.Contains(arm.Id));
	}

	public bool IsEquipCurrently(Armament arm)
	{
		return arm != null && equipArmIds[CurrentEquipArmSet].Contains(arm.Id);
	}

	public void UpdateEquipArmIds(int setIdx, int idx, long armId)
	{
		equipArmIds[setIdx][idx] = armId;
		updated = true;
	}

	/// <summary>Puts the server's new copy of an armament in place of the user's one.</summary>
	public void UpdateArmament(Armament arm)
	{
		var idx = user.Armaments.FindIndex(a => a.Id == arm.Id);
		if (idx >= 0) {
			user.Armaments[idx] = arm;
		} else {
			user.Armaments.Add(arm);
		}
		user.OnChange.OnNext(Unit.Default);
	}

	/// <summary>Sends the sets and the current set when they changed since the last save.</summary>
	public IObservable<Unit> SaveEquipSet()
	{
		if (!updated) {
			return Observable.ReturnUnit();
		}
		updated = false;
		var req = new JObject {
			{ "ids", new JArray(equipArmIds.Select(set => new JArray(set))) },
			{ "current_equip_arm_set", CurrentEquipArmSet },
		};
		return WebApiManager.Request("user/set_equip_armaments", req).Select(_ => Unit.Default);
	}
}
