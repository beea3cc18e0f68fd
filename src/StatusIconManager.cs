/*
 * Keeps a list of status icon names for the player or one enemy and cycles them on the attached
 * sprite. The update methods compare each incoming status counter with a cached copy, adding the
 * icon when the count turns positive and removing it when the count drops to zero or below. Update
 * then shows two frames of each listed icon in turn, every 0.6 seconds, and hides the sprite by
 * zero scale while the list is empty. The cached counters also answer IsFreeze and IsDormant, so
 * those reflect the last update rather than live data.
 */
using System.Linq;

using UnityEngine;
using System.Collections.Generic;

using RogueLib;
using RenriRia.CS;

public class StatusIconManager : MonoBehaviour
{
	/// <summary>
	/// Decides whether the parameterless and JSON UpdateStatusIcon overloads read player or enemy
	/// counters; UpdateEnemyStatusIcons does not check it.
	/// </summary>
	public enum MODE{
		PLAYER,
		ENEMY
	}

	/// <summary>
	/// Cached copies of the last counters seen, all starting at 0; checkStatus touches Icons only
	/// when a new value differs from its cache, so repeating the same data does nothing.
	/// </summary>
	private int sleepRateCount;
	private int deepSleepRateCount;
	private int bindRateCount;
	private int stunRateCount;
	private int poisonRateCount;
	private int blindRateCount;
	private int hallucinatoryRateCount;
	private int confuseRateCount;
	private int weakenedRateCount;
	private int powerUpRateCount;
	private int protectRateCount;
	private int silenceRateCount;
	private int hasteRateCount;
	private int slowRateCount;
	private int nitroRateCount;
	private int invincibleRateCount;
	private int dormantRateCount;
	private int sleepParalysisRateCount;
	private int keepBraveRateCount;
	private int silence2RateCount;
	private int sealRateCount;

	/// <summary>
	/// Steps through a doubled sequence, two frames per icon, so it runs from 0 to twice the icon
	/// count minus one.
	/// </summary>
	private int icon_counter;
	private float animStartTime = 0;
	private float animDurationTime = 0.6f;//アニメ切り替え時間

	/// <summary>
	/// Base icon names in the order their statuses were switched on, each held once; the shown
	/// sprite name appends frame 1 or 2.
	/// </summary>
	private List<string> Icons = new List<string>();
	private UISprite spriteStatus;

	public MODE Mode;
	/// <summary>
	/// Index into the dungeon or PVP enemy list for the parameterless enemy update; the JSON
	/// overload passes it to checkStatusSilence2.
	/// </summary>
	public int EnemyNo;

	/// <summary>
	/// Optional; switched by the skill-ready counter, and ignored when unassigned.
	/// </summary>
	public GameObject effectSkillCharge;


	void Awake ()
	{
		//初回は即時更新
		animStartTime = Time.time;
		//アイコン非表示
		spriteStatus = this.gameObject.GetComponent<UISprite> ();
		spriteStatus.transform.localScale = Vector3.zero;
	}
	
	void Update ()
	{
		// Scale is set every frame rather than toggled, so showing and hiding follow the list
		// without extra state.
		if (Icons.Count > 0) {
			//表示がOFFだったら表示
			spriteStatus.transform.localScale = Vector3.one;
			// Because Awake starts the clock, the first icon frame is chosen no sooner than 0.6
			// seconds after Awake.
			if (animStartTime + animDurationTime < Time.time) {
				icon_counter ++;
				// With two icons A and B the counter runs 1, 2, 3, 0, giving A2, B1, B2, A1;
				// wrapping after the increment also keeps the index in range when icons were
				// removed since the last frame.
				if (icon_counter >= Icons.Count * 2) {
					icon_counter = 0;
				}
				spriteStatus.spriteName = Icons[icon_counter / 2] + (icon_counter % 2 + 1);
				// Resizes the widget to the new sprite's own pixel size, since frames of different
				// icons may differ.
				spriteStatus.MakePixelPerfect ();
				animStartTime = Time.time;
			}
		} else {
			//表示がONだったら非表示
			spriteStatus.transform.localScale = Vector3.zero;
		}
	}

	/// <summary>
	/// Pulls current counters from the live player, or from the enemy at EnemyNo, and feeds each to
	/// checkStatus; statuses that switch on in the same call enter the cycle in call order.
	/// </summary>
	public void UpdateStatusIcon ()
	{
		if (Mode == MODE.PLAYER) {
			PlayerClass player = PlayerManager.Instance.playerClass;
			checkStatus (ref sleepRateCount, player.sleepRateCount, "status_sleeping");
			checkStatus (ref poisonRateCount, player.poisonRateCount, "status_poisoned");
			checkStatus (ref bindRateCount, player.bindRateCount, "status_fixed");
			checkStatus (ref stunRateCount, player.stunRateCount, "status_bound");
			checkStatus (ref hasteRateCount, player.hasteRateCount, "status_quick");
			checkStatus (ref slowRateCount, player.slowRateCount, "status_slow");
			checkStatus (ref blindRateCount, player.blindRateCount, "status_blind");
			checkStatus (ref weakenedRateCount, player.weakenedRateCount, "status_attack_down");
			checkStatus (ref protectRateCount, player.protectRateCount, "status_defende_up");
			checkStatus (ref silenceRateCount, player.silenceRateCount, "status_sealed");
			checkStatus (ref invincibleRateCount, player.invincibleRateCount, "status_invincible");
			// The confusion counter gets one of three icons, with IsLobi checked before IsUnity;
			// the cache is shared, so a flag change alone does not swap a listed icon.
			if( GameManager.instance.IsLobi ){
				checkStatus (ref confuseRateCount, player.confuseRateCount, "status_lobi");
			}else if(GameManager.instance.IsUnity){
				checkStatus (ref confuseRateCount, player.confuseRateCount, "status_music");
			}else{
				checkStatus (ref confuseRateCount, player.confuseRateCount, "status_confused");
			}
			checkStatus (ref hallucinatoryRateCount, player.hallucinatoryRateCount, "status_feared");
			checkStatus (ref powerUpRateCount, player.powerUpRateCount, "status_attack_up");
			checkStatus (ref keepBraveRateCount, player.keepBraveRateCount, "status_keep_brave");
			checkStatus (ref sealRateCount, player.sealRateCount, "status_sealed_soul");
		} else if (Mode == MODE.ENEMY) {
			EnemyClass enemy = null;
			// Any scene other than this name reads the PVP enemy list instead of the dungeon one.
			if(DfangUtil.GetSceneName() == "03_Game"){
				enemy = RogueLib.EnemyManager.Instance.enemyClasses [EnemyNo];
			}else{
				enemy = PVPEnemyManager.Instance.enemyClasses [EnemyNo];
			}
			checkStatus (ref sleepRateCount, enemy.sleepRateCount, "status_sleeping");
			// Sleep and deep sleep share one icon, as stun and sleep paralysis do; whichever
			// counter changes last decides whether the shared icon is listed.
			checkStatus (ref deepSleepRateCount, enemy.deepSleepRateCount, "status_sleeping");
			checkStatus (ref poisonRateCount, enemy.poisonRateCount, "status_poisoned");
			checkStatus (ref bindRateCount, enemy.bindRateCount, "status_fixed");
			checkStatus (ref stunRateCount, enemy.stunRateCount, "status_bound");
			checkStatus (ref hasteRateCount, enemy.hasteRateCount, "status_quick");
			checkStatus (ref slowRateCount, enemy.slowRateCount, "status_slow");
			// When quick and slow are both listed, neither is shown; their caches keep their
			// counts, so neither icon returns until its own counter changes again.
			EraseOverlap ("status_quick", "status_slow");
			checkStatus (ref blindRateCount, enemy.blindRateCount, "status_blind");
			checkStatus (ref weakenedRateCount, enemy.weakenedRateCount, "status_attack_down");
			checkStatus (ref protectRateCount, enemy.protectRateCount, "status_defende_up");
			checkStatus (ref silenceRateCount, enemy.silenceRateCount, "status_sealed");
			checkStatus (ref invincibleRateCount, enemy.invincibleRateCount, "status_invincible");
			if( GameManager.instance.IsLobi ){
				checkStatus (ref confuseRateCount, enemy.confuseRateCount, "status_lobi");
			}else if(GameManager.instance.IsUnity){
				checkStatus (ref confuseRateCount, enemy.confuseRateCount, "status_music");
			}else{
				checkStatus (ref confuseRateCount, enemy.confuseRateCount, "status_confused");
			}
			checkStatus (ref hallucinatoryRateCount, enemy.hallucinatoryRateCount, "status_feared");
			checkStatus (ref powerUpRateCount, enemy.powerUpRateCount, "status_attack_up");
			// An empty icon name only caches the counter, which IsDormant reads; no icon is shown.
			checkStatus (ref dormantRateCount, enemy.dormantRateCount, string.Empty);
			checkStatus( ref sleepParalysisRateCount, enemy.sleepParalysisRateCount, "status_bound" );
			// Skill-ready has no cache and is applied on every call.
			checkStatusSkillReady(enemy.skillReadyRateCount);
			checkStatusSilence2( ref silence2RateCount, enemy.silence2RateCount, enemy.enemyNo );
		}
	}

	/// <summary>
	/// Partial update from JSON: only keys present are applied, so an absent key leaves both its
	/// cache and its icon as they were.
	/// </summary>
	public void UpdateStatusIcon (Newtonsoft.Json.Linq.JObject json)
	{
		if (Mode == MODE.PLAYER) {
			if ( json.Contains ("sleepRateCount") ){
				checkStatus (ref sleepRateCount, json.Get<int> ("sleepRateCount"), "status_sleeping");
			}
			if ( json.Contains ("poisonRateCount") ){
				checkStatus (ref poisonRateCount, json.Get<int> ("poisonRateCount"), "status_poisoned");
			}
			if ( json.Contains ("bindRateCount") ){
				checkStatus (ref bindRateCount, json.Get<int> ("bindRateCount"), "status_fixed");
			}
			if ( json.Contains ("stunRateCount") ){
				checkStatus (ref stunRateCount, json.Get<int> ("stunRateCount"), "status_bound");
			}
			if ( json.Contains ("hasteRateCount") ){
				checkStatus (ref hasteRateCount, json.Get<int> ("hasteRateCount"), "status_quick");
			}
			if ( json.Contains ("slowRateCount") ){
				checkStatus (ref slowRateCount, json.Get<int> ("slowRateCount"), "status_slow");
			}
			if ( json.Contains ("blindRateCount") ){
				checkStatus (ref blindRateCount, json.Get<int> ("blindRateCount"), "status_blind");
			}
			if ( json.Contains ("weakenedRateCount") ){
				checkStatus (ref weakenedRateCount, json.Get<int> ("weakenedRateCount"), "status_attack_down");
			}
			if ( json.Contains ("protectRateCount") ){
				checkStatus (ref protectRateCount, json.Get<int> ("protectRateCount"), "status_defende_up");
			}
			if ( json.Contains ("silenceRateCount") ){
				checkStatus (ref silenceRateCount, json.Get<int> ("silenceRateCount"), "status_sealed");
			}
			if ( json.Contains ("invincibleRateCount") ){
				checkStatus (ref invincibleRateCount, json.Get<int> ("invincibleRateCount"), "status_invincible");
			}
			if ( json.Contains("confuseRateCount") ){
				if( GameManager.instance.IsLobi ){
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_lobi");
				}else if(GameManager.instance.IsUnity){
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_music");
				}else{
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_confused");
				}
			}
			if ( json.Contains ("hallucinatoryRateCount") ){
				checkStatus (ref hallucinatoryRateCount, json.Get<int> ("hallucinatoryRateCount"), "status_feared");
			}
			if ( json.Contains ("powerUpRateCount") ){
				checkStatus (ref powerUpRateCount, json.Get<int> ("powerUpRateCount"), "status_attack_up");
			}
			if ( json.Contains ("keepBraveRateCount") ){
				checkStatus (ref keepBraveRateCount, json.Get<int> ("keepBraveRateCount"), "status_keep_brave");
			}
			if( json.Contains("sealRateCount") ){
				checkStatus (ref sealRateCount, json.Get<int> ("sealRateCount"), "status_sealed_soul");
			}
		} else if (Mode == MODE.ENEMY) {
			if ( json.Contains ("sleepRateCount") ){
				checkStatus (ref sleepRateCount, json.Get<int> ("sleepRateCount"), "status_sleeping");
			}
			if ( json.Contains ("deepSleepRateCount") ){
				checkStatus (ref deepSleepRateCount, json.Get<int> ("deepSleepRateCount"), "status_sleeping");
			}
			if ( json.Contains ("poisonRateCount") ){
				checkStatus (ref poisonRateCount, json.Get<int> ("poisonRateCount"), "status_poisoned");
			}
			if ( json.Contains ("bindRateCount") ){
				checkStatus (ref bindRateCount, json.Get<int> ("bindRateCount"), "status_fixed");
			}
			if ( json.Contains ("stunRateCount") ){
				checkStatus (ref stunRateCount, json.Get<int> ("stunRateCount"), "status_bound");
			}
			if ( json.Contains ("hasteRateCount") ){
				checkStatus (ref hasteRateCount, json.Get<int> ("hasteRateCount"), "status_quick");
			}
			if ( json.Contains ("slowRateCount") ){
				checkStatus (ref slowRateCount, json.Get<int> ("slowRateCount"), "status_slow");
			}
			// Runs even when neither speed key is present, so a quick and slow pair listed by
			// earlier calls is cleared here too.
			EraseOverlap ("status_quick", "status_slow");
			if ( json.Contains ("blindRateCount") ){
				checkStatus (ref blindRateCount, json.Get<int> ("blindRateCount"), "status_blind");
			}
			if ( json.Contains ("weakenedRateCount") ){
				checkStatus (ref weakenedRateCount, json.Get<int> ("weakenedRateCount"), "status_attack_down");
			}
			if ( json.Contains ("protectRateCount") ){
				checkStatus (ref protectRateCount, json.Get<int> ("protectRateCount"), "status_defende_up");
			}
			if ( json.Contains ("silenceRateCount") ){
				checkStatus (ref silenceRateCount, json.Get<int> ("silenceRateCount"), "status_sealed");
			}
			if ( json.Contains ("invincibleRateCount") ){
				checkStatus (ref invincibleRateCount, json.Get<int> ("invincibleRateCount"), "status_invincible");
			}
			if ( json.Contains("confuseRateCount") ){
				if( GameManager.instance.IsLobi ){
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_lobi");
				}else if(GameManager.instance.IsUnity){
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_music");
				}else{
					checkStatus (ref confuseRateCount, json.Get<int> ("confuseRateCount"), "status_confused");
				}
			}
			if ( json.Contains ("hallucinatoryRateCount") ){
				checkStatus (ref hallucinatoryRateCount, json.Get<int> ("hallucinatoryRateCount"), "status_feared");
			}
			if ( json.Contains ("powerUpRateCount") ){
				checkStatus (ref powerUpRateCount, json.Get<int> ("powerUpRateCount"), "status_attack_up");
			}
			if ( json.Contains ("dormantRateCount") ){
				checkStatus (ref dormantRateCount, json.Get<int> ("dormantRateCount"), string.Empty);
			}
			if( json.Contains("sleepParalysisRateCount")){
				checkStatus (ref sleepParalysisRateCount, json.Get<int> ("sleepParalysisRateCount"), "status_bound");
			}
			if( json.Contains("skillReadyRateCount")){
				checkStatusSkillReady( json.Get<int> ("skillReadyRateCount"));
			}
			if(json.Contains("silence2RateCount")){
				// Passes the EnemyNo field, so the countdown settings come from that enemy slot in
				// the scene's list.
				checkStatusSilence2( ref silence2RateCount, json.Get<int> ( "silence2RateCount" ),EnemyNo );
			}
		}
	}

	/// <summary>
	/// Same enemy sequence as the enemy branch of UpdateStatusIcon, but reads the given object and
	/// runs whatever Mode is set.
	/// </summary>
	public void UpdateEnemyStatusIcons( RogueLib.EnemyClass edata ){
		checkStatus (ref sleepRateCount, edata.sleepRateCount, "status_sleeping");
		checkStatus (ref deepSleepRateCount, edata.deepSleepRateCount, "status_sleeping");
		checkStatus (ref poisonRateCount, edata.poisonRateCount, "status_poisoned");
		checkStatus (ref bindRateCount, edata.bindRateCount, "status_fixed");
		checkStatus (ref stunRateCount, edata.stunRateCount, "status_bound");
		checkStatus (ref hasteRateCount, edata.hasteRateCount, "status_quick");
		checkStatus (ref slowRateCount, edata.slowRateCount, "status_slow");
		EraseOverlap ("status_quick", "status_slow");
		checkStatus (ref blindRateCount, edata.blindRateCount, "status_blind");
		checkStatus (ref weakenedRateCount, edata.weakenedRateCount, "status_attack_down");
		checkStatus (ref protectRateCount, edata.protectRateCount, "status_defende_up");
		checkStatus (ref silenceRateCount, edata.silenceRateCount, "status_sealed");
		checkStatus (ref invincibleRateCount, edata.invincibleRateCount, "status_invincible");
		if( GameManager.instance.IsLobi ){
			checkStatus (ref confuseRateCount, edata.confuseRateCount, "status_lobi");
		}else if(GameManager.instance.IsUnity){
			checkStatus (ref confuseRateCount, edata.confuseRateCount, "status_music");
		}else{
			checkStatus (ref confuseRateCount, edata.confuseRateCount, "status_confused");
		}
		checkStatus (ref hallucinatoryRateCount, edata.hallucinatoryRateCount, "status_feared");
		checkStatus (ref powerUpRateCount, edata.powerUpRateCount, "status_attack_up");
		checkStatus (ref dormantRateCount, edata.dormantRateCount, string.Empty);
		checkStatus( ref sleepParalysisRateCount, edata.sleepParalysisRateCount, "status_bound" );
		checkStatusSkillReady(edata.skillReadyRateCount);
		checkStatusSilence2( ref silence2RateCount, edata.silence2RateCount, edata.enemyNo );
	}

	//キャッシュの状態を保持
	private void checkStatus (ref int rateCount, int rawCount, string target)
	{
		//現在格納中のリストに含まれているかどうか
		//一致した場合は無視
		if (rateCount != rawCount) {
			// The cache is updated even when no icon name is given; e.g. cached 0 and raw 3 adds
			// the icon, raw 3 again does nothing, raw 0 or below removes it.
			rateCount = rawCount;
			if (target != string.Empty) {
				if (rateCount > 0) {
					// The guard keeps each name in the list once, which matters because several
					// counters share one name.
					if (!Icons.Contains (target))
						Icons.Add (target);
				} else {
					Icons.Remove (target);
				}
			}
		}
	}

	/// <summary>
	/// Switches the charge effect on for any positive count and off otherwise, every time it is
	/// called.
	/// </summary>
	public void checkStatusSkillReady (int rawCount){
		if(effectSkillCharge != null){
			if(rawCount > 0){
			    effectSkillCharge.SetActive(true);
			}else{
				effectSkillCharge.SetActive(false);
			}
		}
	}

	private void EraseOverlap (string target1, string target2)
	{
		// Both names are removed only when both are listed; one alone is left in place.
		if (Icons.Contains (target1) && Icons.Contains (target2)) {
			Icons.Remove (target1);
			Icons.Remove (target2);
		}
	}

	//睡眠状態
	public bool IsFreeze ()
	{
		// Reads the cached counters, so it reports what the last update saw.
		return sleepRateCount > 0 || deepSleepRateCount > 0 || stunRateCount > 0 || sleepParalysisRateCount > 0;
	}

	public bool IsDormant ()
	{
		return dormantRateCount > 0;
	}

	/// <summary>
	/// Shows a countdown icon numbered 0 to 5, but only when the enemy's SILENCE2 driver param has
	/// showIcon set to the text "true"; the BIGBOSS_COUNTDOWN param selects the alternate prefix.
	/// </summary>
	public void checkStatusSilence2 (ref int rateCount, int rawCount, int enemyNo)
	{
		// Picks the dungeon enemy list when the scene matches SceneName.DUNGEON, otherwise the PVP
		// list.
		EnemyClass enemy = DfangUtil.GetSceneName () == SceneName.DUNGEON ? RogueLib.EnemyManager.Instance.enemyClasses [enemyNo] : PVPEnemyManager.Instance.enemyClasses [enemyNo];
		string prefix = enemy.IsDriverParam("BIGBOSS_COUNTDOWN")?"status_countdown_pvp_" : "status_countdown_";

		Dictionary<string,string> param = enemy.GetDriverParam("SILENCE2");
		// Without that setting nothing changes, and the cache is not updated either.
		if(param.ContainsKey("showIcon") && param["showIcon"] == "true"){
		// Trace for a count of 3: the 4 icon is removed, then checkStatus adds the 3 icon if the
		// cache differed.
		if (rawCount >= 0 && rawCount <= 5) {
			//前のアイコンを削除
			string prevIcon = prefix + (rawCount + 1);
			// Only the icon numbered one above the new count is removed; e.g. a count of 3 clears
			// the 4 icon only.
			Icons.Remove(prevIcon);
			//現在のアイコン
			string currIcon = prefix + rawCount;
			//現在のアイコンが変動した場合
			checkStatus (ref rateCount, rawCount, currIcon);
			//現在のアイコンが残ってたら追加
			if( rawCount == 0 && !Icons.Contains(currIcon) ){
				// checkStatus treats 0 as off and removes the 0 icon, so it is added back here to
				// stay shown at the end of the countdown.
				Icons.Add(currIcon);
			}
		} else {
			//眠り解除時などはアイコン削除
			if(Icons.Contains(prefix + 0)){
				// A count outside 0 to 5 clears only the 0 icon; other numbered icons are left as
				// they are.
				Icons.Remove(prefix + 0);
			}
		}
		}
	}
}
