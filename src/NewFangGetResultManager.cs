/*
 * Runs the result reveal for a list of fangs. PlayAnimation builds one icon per fang, with a
 * dedicated object for an eleventh fang, slides the stage in and opens the first icon after the
 * intro rotation. Update then rotates and opens the next icon each interval, pausing to show a
 * detail preview for fangs flagged as newly discovered. Holding a click or Space triples the speed
 * and closes the finished preview; isFinish gates closing the dialog and tapping icons.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using RenriRia.CS;

public class NewFangGetResultManager : MonoBehaviour {

	[Header ("UnityObjects")]
	public GameObject resultItemPrefab;
	public GameObject fang11th;
	public Transform resultItemContainer;
	public AutoRotate autorotateManager;
	public GameObject Stage;


	// 引き数で渡されるのは10個以下前提で描かれている。
	int fang_open_max = -1;
	/// <summary>
	/// Number of icons opened so far; the icon opened last has index fang_open_counter - 1.
	/// </summary>
	int fang_open_counter = 0;
	float fang_open_starttime = 0;
	float fang_open_durationtime = 1f;
	List<MonsterFang> fangs = new List<MonsterFang>();
	List<GameObject> fangObject = new List<GameObject>();
	/// <summary>
	/// True while a rotation or the intro is running; Update waits until it clears.
	/// </summary>
	bool busy = true;
	public bool isFinish = false;
	bool canClose = false;
	float playSpeed = 1f;

	private void Update()
	{
		this.ControlAnimSpeed();

		// Speed input is handled before this check, so the player can speed up or dismiss the
		// preview even while the sequence is waiting.
		if (this.busy || MonoSingleton<HomeManager>.Instance.DialogFangDetail.IsShow) return;

		if (this.fang_open_counter <= this.fang_open_max)
		{
			// Half a second before the interval ends, the last opened fang is checked for a
			// discovery flag; clearing the flag makes the preview appear only once per fang.
			if (this.fang_open_starttime + this.fang_open_durationtime - 0.5f < Time.time && this.fang_open_counter > 0)
			{
				var open = this.fang_open_counter - 1;
				if (this.fangs[open] != null)
				{
					if (this.fangs[open].Discovery) {
						this.fangs[open].Discovery = false;
						MonoSingleton<HomeManager>.Instance.DialogFangDetail.Open (this.fangs[open], (int)FangDetailManager.dispMode.PREVIEW, false);
						// Integer division groups rarities for the sound name, for example rarity
						// 4 gives "gachaRarity2" and rarity 5 gives "gachaRarity3".
						SoundManager.PlaySE ("gachaRarity" + (this.fangs[open].Rarity + 1) / 2);
						MonoSingleton<HomeManager>.Instance.DialogFangDetail.PlayAnimation ();
						this.canClose = true;
						Time.timeScale = 1f;
						return;
					}
				}
			}
			if (this.fang_open_starttime + this.fang_open_durationtime < Time.time && this.fang_open_counter < this.fang_open_max)
			{
				// The eleventh fang (index 10) opens in place without a rotation, which ends the
				// sequence.
				if (this.fang_open_counter == (this.fang_open_max - 1) && this.fang_open_max - 1 == 10)
				{
					this.openFang(this.fang_open_counter++);
					this.isFinish = true;
					Time.timeScale = 1f;
				}
				else
				{
					this.MoveLeft();
					// With 10 fangs, this becomes true when the rotation that opens the tenth icon
					// (index 9) starts.
					this.isFinish = this.fang_open_counter == this.fang_open_max - 1;
				}
			}
		}
	}

	/// <summary>
	/// Rotates the carousel; its duration is 1 / playSpeed, so about 0.33 seconds while sped up.
	/// The callback opens the next icon, advances the counter and restarts the interval timer.
	/// </summary>
	public void MoveLeft()
	{
		this.busy = true;
		this.autorotateManager.LeftClicked(
			delegate
			{
				if (this.fang_open_counter <= this.fang_open_max)
				{
					this.openFang(this.fang_open_counter);
					this.fang_open_counter++;
					this.fang_open_starttime = Time.time;
					this.busy = false;
				}
			},
			1f / this.playSpeed);
	}

	/// <summary>
	/// The eleventh icon uses its own clip; afterwards every disabled UITweener under the icon is
	/// enabled so its tweens run too.
	/// </summary>
	void openFang(int no) {
		GameObject fang = fangObject[no];
		var anim = fang.GetComponent<Animation>();
		var motionName = no != 10 ? "AnimationResultItemOpen" : "AnimationLastResultItemOpen";
		anim[motionName].speed = this.playSpeed;
		anim.Play(motionName);
		Util.HierarchyTraversal(fang.transform, (Transform tran) => {
			if (tran != null)
			{
				var comps = tran.gameObject.GetComponents<UITweener>();
				foreach(var t in comps)
				{
					if (!t.enabled)
					{
						t.enabled = true;
					}
				}
			}
		});
	}

	private void ControlAnimSpeed() {
		if (Input.GetMouseButton (0) || Input.GetKey (KeyCode.Space)) {
			// Closing requires both a preview opened by this sequence and its animation having
			// finished.
			if (this.canClose && !MonoSingleton<HomeManager>.Instance.DialogFangDetail.FanDetailAnimation.isPlaying) {
				this.canClose = false;
				MonoSingleton<HomeManager>.Instance.DialogFangDetail.CloseWindow ();
			}
		}
		if (Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.Space)) {
			this.playSpeed = 3f;
			MonoSingleton<HomeManager>.Instance.DialogFangDetail.ChangeSpeed (this.playSpeed);
		}
		if (Input.GetMouseButtonUp (0) || Input.GetKeyUp (KeyCode.Space)) {
			this.playSpeed = 1f;
			MonoSingleton<HomeManager>.Instance.DialogFangDetail.ChangeSpeed (this.playSpeed);
		}
	}

	// fangs はX個で前提としている。
	public void PlayAnimation(List<MonsterFang> monsterFangs)
	{
		this.fangs = monsterFangs;
		// fang_open_max is the fang count; indexes run from 0 to Count - 1, and index 10 is
		// treated as the eleventh slot.
		this.fang_open_max = monsterFangs.Count;
		this.fangObject.Clear ();
		resultItemContainer.DestroyChildObjects();
		for (int i = 0; i < monsterFangs.Count; i++)
		{
			CreateFang(monsterFangs[i], i);
		}

		this.fang11th.SetActive(this.fang_open_max - 1 == 10);

		// カメラで調整するのは難しそうなので、Stageをずらすことによってごまかす
		Vector3 norm = this.Stage.transform.localPosition;
		// Starts the stage 400 units lower and eases it back to its original position over 2 /
		// playSpeed seconds.
		this.Stage.transform.localPosition = new Vector3(norm.x, norm.y - 400, 0);
		this.Stage.transform.DOLocalMove (norm, 2f/this.playSpeed).SetEase (Ease.OutQuart);

		this.autorotateManager.Animate(this.playSpeed).OnComplete(() =>
		{
			this.openFang(this.fang_open_counter++);
			this.fang_open_starttime = Time.time;
			this.busy = false;
		});
	}

	void CreateFang(MonsterFang mf, int index) {
		GameObject fang = null;
		bool is11th = index == 10;
		if (is11th) {
			fang = this.fang11th;
		} else {
			// Keeping the template inactive stops it showing in the container; each clone is
			// activated after it is created.
			if (resultItemPrefab.activeSelf)
			{
				resultItemPrefab.SetActive(false);
			}
			fang = Instantiate (resultItemPrefab, resultItemContainer, false) as GameObject;
			fang.SetActive (true);
		}
		// ClickFangIcon parses this name back to an index, for example "fang3" gives index 2.
		fang.name = "fang"+(index+1);
		this.fangObject.Add (fang);
		
		var icon = fang.GetComponent<GachaResultIcon>();
		icon.SetData(mf, index, is11th);
	}

	public void CloseDialog() {
		if(this.isFinish) {
			SoundManager.PlayBGM ("bgm_home");
			MonoSingleton<HomeManager>.Instance.panelManager.CloseModal ();
			MonoSingleton<HomeManager>.Instance.now_gacha_play = false;
		}
	}

	public void ClickFangIcon() {
		if (this.isFinish)
		{
			var n = UIButton.current.transform.name;
			var i = int.Parse(n.Split(new string[]{ "fang" }, System.StringSplitOptions.None)[1]) - 1;
			MonoSingleton<HomeManager>.Instance.DialogFangDetail.Open (this.fangs[i], (int)FangDetailManager.dispMode.PREVIEW, false);
			SoundManager.PlaySE ("gachaRarity" + (this.fangs[i].Rarity + 1) / 2);
		}
	}
}
