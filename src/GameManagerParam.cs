/*
 * Holds game-wide parameters in a single instance: dungeon and area numbers, fangs collected while
 * a stage is generated, and a table of named speed values. Assigning SpeedMode clears SpeedValue,
 * refills it with that mode's defaults and copies the result into a backup. ChangeSpeed then
 * overrides or adds single entries, and ResetSpeed restores an entry from the backup. Overrides
 * last only until the next SpeedMode assignment.
 */
using System;
using System.Collections.Generic;
using RenriRia.CS;
using static RogueLib.MAP.Spawn.Enemys;

/// <summary>
/// Gameパラメータ
/// </summary>
public class GameManagerParam : RenriRia.CS.Singleton<GameManagerParam>
{
	/// <summary>
    /// 　ゲーム　スピードモード 
	///		NORMAL ;NORMAL
	///		HISPEED ;HISPEED
	///		PVP ;PVP
    /// </summary>
	public enum SPEED_MODE
	{
		NORMAL=0,
		HISPEED=1,
		PVP=2,
	};
	/// <summary>
	/// Field initializers run before this body, so SpeedValue already exists when the setter clears
	/// it, and the table holds NORMAL values from construction on.
	/// </summary>
	private GameManagerParam()
	{
		//初期値はNORMALで初期化
		SpeedMode = SPEED_MODE.NORMAL;
	}

	/// <summary>
	///  ダンジョンNO
	/// </summary>
	public int DungeonNo ;
	/// <summary>
	///  エリアＮＯ
	/// </summary>
	public int AreaNo ;
	/// <summary>
	/// ステージで取得したフャングの入れ物
	/// ステージ生成中はここに設定して、全てスポーンが終わったらこっちで表示する
	/// </summary>
	public List<StageDropFang> StageDropFangs = new List<StageDropFang>();

	public string DungeonStartUuid = string.Empty;

	/// <summary>
	/// スピードゲットアクセサ
	/// ※スピード設定する度に、辞書は初期化される
	/// ※つまり、都度都度スピードを呼び出さないと、それから先は変更されない
	/// 個別設定が欲しい時は、
	/// GameManagerParam.Instance.ChangeSpeed[name,value]を使ってください
	/// GameManagerParam.Instance.ResetSpeed[name]
	/// で、再初期化してください
	/// </summary>
	public SPEED_MODE SpeedMode {
		// The property is write-only and the mode itself is not stored, so readers look up values
		// in SpeedValue by key.
		set{
			//speedDictionaryを初期化する
			SpeedValue.Clear();
			//デフォルトパラメータ
			switch (value)
			{
                // PVP matches HISPEED except for the enemy-movement scales under
                // TimeScale.Game.PVP and a HitAnimeWaitRate of 0.75 instead of 1.0.
                case SPEED_MODE.PVP:
#region WAIT_SET
					SpeedValue.Add("TimeScale.Game", 1.0f);

					//移動の時間を整える
					SpeedValue.Add("TimeScale.Game.MoveShort", 1.2f);
					SpeedValue.Add("TimeScale.Game.MoveLong", 1.5f);
					SpeedValue.Add("TimeScale.Game.MoveAuto", 2.0f);

					//上記のゲーム速度による　移動速度が変化しないように調整した値を設定
					SpeedValue.Add("TimeWait.Game.playerMoveTime", 0.2f);
					// Math.Sqrt returns a double, so the cast stores about 1.4142 as a float.
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime", 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime", 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx", 1.0f);

					//エネミー移動
					SpeedValue.Add("TimeScale.Game.PVP", 1.5f);
					SpeedValue.Add("TimeScale.Game.PVP1", 1.0f);
					SpeedValue.Add("TimeScale.Game.PVP2", 1.5f);
					SpeedValue.Add("TimeScale.Game.PVP3", 2.0f);
					SpeedValue.Add("TimeScale.Game.PVP99", 100.0f);

					SpeedValue.Add("TimeScale.MapChipAnimation", 1.0f);

					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate", 0.75f);

#endregion
					break;
                case SPEED_MODE.HISPEED:
#region WAIT_SET
					SpeedValue.Add("TimeScale.Game", 1.0f);

					//移動の時間を整える
					SpeedValue.Add("TimeScale.Game.MoveShort", 1.2f);
					SpeedValue.Add("TimeScale.Game.MoveLong", 1.5f);
					SpeedValue.Add("TimeScale.Game.MoveAuto", 2.0f);

					//上記のゲーム速度による　移動速度が変化しないように調整した値を設定
					SpeedValue.Add("TimeWait.Game.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime", 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime", 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx", 1.0f);

					SpeedValue.Add("TimeScale.MapChipAnimation", 1.0f);

					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate", 1.0f);

#endregion
					break;
				case SPEED_MODE.NORMAL:
				// NORMAL and any value outside the enum share this branch: every move scale is 1.0
				// and every move time is 0.2 with the 1.4142 factor.
				default:
#region WAIT_SET
					SpeedValue.Add("TimeScale.Game", 1.0f);

					//移動の時間を整える
					SpeedValue.Add("TimeScale.Game.MoveShort", 1.0f);
					SpeedValue.Add("TimeScale.Game.MoveLong", 1.0f);
					SpeedValue.Add("TimeScale.Game.MoveAuto", 1.0f);

					//上記のゲーム速度による　移動速度が変化しないように調整した値を設定
					SpeedValue.Add("TimeWait.Game.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime", 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx", (float)Math.Sqrt(2));

					SpeedValue.Add("TimeScale.MapChipAnimation", 1.0f);

					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate", 1.0f);

#endregion
					break;
            }
			//バックアップを作成しておく
			BkupSpeedValue = new Dictionary<string,float>(SpeedValue);
		}
	}

	/// <summary>
	/// 下記、ChangeSpeed RestSpeedで変更された値は、次回のSpeedMode設定時に初期化される
	/// </summary>
	public Dictionary<string, float> SpeedValue = new Dictionary<string, float>(); 
	/// <summary>
	/// The backup is copied from SpeedValue at each SpeedMode assignment. ChangeSpeed edits only
	/// SpeedValue, so this copy keeps the mode's defaults.
	/// </summary>
	private Dictionary<string, float> BkupSpeedValue = new Dictionary<string, float>(); 

	/// <summary>
	/// スピード値の変更・追加
	/// </summary>
	/// <param name="name">参照名</param>
	/// <param name="value">設定値</param>
	public void ChangeSpeed(string name,float value)
	{
		// Overwrites an existing key or adds a new one, so unlike Add it never throws on a
		// duplicate name.
		if(SpeedValue.ContainsKey(name))
			SpeedValue[name] = value;
		else
			SpeedValue.Add(name,value);
	}

	/// <summary>
	///  スピード値を初期値に戻す
	/// </summary>
	/// <param name="name">参照名</param>
	public void ResetSpeed(string name)
	{
		// Names missing from the backup, such as keys first added through ChangeSpeed, are left
		// unchanged.
		if(BkupSpeedValue.ContainsKey(name))
			SpeedValue[name] = BkupSpeedValue[name];
	}
}
