/*
 * Dialog for expanding the fang box with emeralds. OpenDialog either hands off to
 * FangBoxDispManager or shows this dialog, flagging when the box is already at the configured cap.
 * SetExpand sends the expansion request and, in the response callback, updates the user's box size
 * and emeralds and reports the change.
 */
using RenriRia.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using UnityEngine;

public class MonsterBoxExpandManager : MonoBehaviour
{
	public MonsterManager _monsterManager;
	public GameObject objectMonsterBoxMaxLimit;
	
	/// <summary>
	/// Box size cap, read from configuration in Awake with 1000 as the default.
	/// </summary>
	private int monsterBoxMax = 1000;
	
	private void Awake()
	{
		this.monsterBoxMax = Configure.GetInt("MonsterBoxMax", 1000);
	}
	
	public void OpenDialog()
	{
		// Unless the configuration flag is set, the other fang box dialog opens instead of this
		// one.
		if (!Configure.GetBool("DF-5869-Disable", false))
		{
			FangBoxDispManager.OpenDialog();
			return;
		}
		SoundManager.PlaySE("button_on");
		base.gameObject.SetActive(true);
		UserData userData = Singleton<UserData>.Instance;
		if (userData.MonsterBoxMax >= this.monsterBoxMax)
		{
			this.objectMonsterBoxMaxLimit.SetActive(true);
		}
		else
		{
			this.objectMonsterBoxMaxLimit.SetActive(false);
		}
	}
	
	public void CloseDialog()
	{
		SoundManager.PlaySE("button_on");
		base.gameObject.SetActive(false);
		PlacementManager.Show("FangBoxCanceled", null);
	}
	
	public void SetExpand()
	{
		UserData user = Singleton<UserData>.Instance;
		int old_max = user.MonsterBoxMax;
		// Requires at least one emerald before the request is sent; the response supplies the new
		// box size and emerald balance.
		if (user.Emerald >= 1)
		{
			MonoAutoSingleton<WebApiManager>.Instance.Request("/user/extent_fang_box", new JObject(), delegate(JToken res)
			{
				user.MonsterBoxMax = (int)res["fang_box"];
				user.UpdateEmerald(res);
				FiveRocks.TrackEvent("emerald", "extent_fang_box", string.Empty, string.Empty, -1);
				FiveRocks.TrackEvent("fangbox", "extent_fang_box", user.MonsterBoxMax.ToString(), string.Empty, 1);
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_BOX_EXPANDED_TITLE"), StringManager.T("System:FANG_BOX_EXPANDED", new object[]
				{
					old_max,
					user.MonsterBoxMax
				}), true);
				SoundManager.PlaySE("playerLevelup");
				MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
			}, null);
		}
		else
		{
			MonoSingleton<HomeManager>.instance.OpenNoEmeraldDialog();
			base.gameObject.SetActive(false);
		}
		// The dialog hides right away; the response callback runs later and opens the result
		// dialog.
		base.gameObject.SetActive(false);
	}
}
