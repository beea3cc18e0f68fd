/*
 * Maps message codes to presentation command classes that GameManager runs, and holds a simple
 * name-to-type registry. Registerable<T> stores types by name and builds them through their
 * parameterless constructor. Command.Create looks up a subclass by code, gives it its data, and
 * returns null on any failure. Each subclass's Execute draws effects, plays sounds and updates
 * status through the passed GameManager and static managers, and usually ends with MessageWait to
 * pause for a set time.
 */
using System;
using RogueLib;
using UnityEngine;
using System.Collections.Generic;
using RogueLib.MESSAGE;
using static RogueLib.PLAYER.DATA;
using RenriRia.CS;
using UniRx;

/// <summary>
/// GameManagerに依頼するコマンド
/// </summary>
	public class Registerable<T> where T:class {
		/// <summary>
		/// Because the field is static inside a generic class, each closed type T gets its own
		/// registry.
		/// </summary>
		static readonly Dictionary<string,Type> registry = new Dictionary<string, Type>();

		public static void Register(string name,Type type) {
			// Registering a name again replaces the earlier type.
			registry[name]=type;
		}

		public static T CreateEmptyObject(string name) {
			if(!registry.ContainsKey(name))
				throw new Exception("not found '"+name+"' in Regsterable<"+typeof(T).Name+">");

			var t = registry[name];
			// The CreateInstance binding calls the public parameterless constructor. If the type
			// is not a T, `as` gives null.
			var emptyConstructor = t.InvokeMember(string.Empty ,System.Reflection.BindingFlags.CreateInstance ,null ,null ,null);
			return emptyConstructor as T ;
		}

		public static bool IsRegister(string name) {
			return registry.ContainsKey(name);
		}
	}
	namespace GameManagerCommandPresentation {
		/// <summary>
		/// Only one attribute is allowed per class, but it takes a list of codes, so one command
		/// class can serve several codes.
		/// </summary>
		[AttributeUsage(AttributeTargets.Class,AllowMultiple=false)]
		public class MessageCodeAttribute : RegisterAttribute {
			public MessageCodeAttribute(params string [] keys) : base (keys){
			}
		}

		/// <summary>
		/// コマンド基底クラス
		/// </summary>
		public abstract class Command{
			/// <summary>
			/// Every exception, including an unknown code, ends in null, so callers must check the
			/// result.
			/// </summary>
			public static Command Create(string message_code, RogueLib.COMMAND.DATA data) {
				try {
					var c = RegisterAttributeContainer<Command, MessageCodeAttribute>.CreateEmptyObject(message_code);
					c.Init(data);
					return c;
				} catch ( Exception ) {
					return null;
				}
			}
			/// <summary>
			/// Data is only set through Init, which Create calls right after construction.
			/// </summary>
			public RogueLib.COMMAND.DATA Data {
				get;
				private set;
			}
			public void Init(RogueLib.COMMAND.DATA data) {
				this.Data = data;
			}
			/// <summary>
			/// The base Execute does nothing; Nothing relies on this.
			/// </summary>
			public virtual void Execute(GameManager gm) {
			}
		}
		public class Nothing : Command {
		}
		[MessageCodeAttribute("P39","P74","P82","104","P105","P110","P111","P115","P146")]
		public class MessageWaitOnly : Command {
			public override void Execute(GameManager gm) {
				gm.MessageWait(0.6f);
			}
		}
		[MessageCodeAttribute("P52")]
		public class FailTrap : Command {
			public override void Execute(GameManager gm) {
				// The warp flag is cleared through the static instance rather than the gm
				// argument.
				GameManager.instance.isWarp=false;
				gm.MessageWait(0.6f);
			}
		}
		[MessageCodeAttribute("P36")]
		public class MessageWaitOnlyAndStatus : Command {
			public override void Execute(GameManager gm) {
				gm.MessageWait(0.6f);
				// The status icon refresh is skipped when there is no player manager.
				if (gm._playerManager) {
					gm._playerManager.UpdateStatusIcon(null);
				}
			}
		}

		[MessageCodeAttribute("P86","P87","P88","P89","P78","P79","P142")]
		public class MiddleMessageWaitOnly : Command {
			public override void Execute(GameManager gm) {
				gm.MessageWait(1f);
			}
		}
		public class UpdateOnly : Command {
			public override void Execute(GameManager gm) {
				// The status is refreshed with UpdateStatusNow and then UpdateStatus(0) before the
				// wait.
				gm.UpdateStatusNow();
				gm.UpdateStatus(0);
				gm.MessageWait(0.6f);
			}
		}
		[MessageCodeAttribute("E07")]
		public class EnemyShotArrow : Command {
			public override void Execute(GameManager gm) {
				// targetNo indexes both the logic enemy list and gm.enemyObjectArray, so the two
				// must line up by index.
				int indexId = Data.targetNo;
				var duration = 0.6f;

				// 攻撃方向をセット
				EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[indexId];
				// When there is no enemy at that index, only the wait runs.
				if (enemy != null) {
					gm.enemyObjectArray[indexId].GetComponent<EnemyManager>().SetDirection(enemy.direction);
					gm.enemyObjectArray[indexId].GetComponent<EnemyManager>().SetSpecial();
				}
				gm.MessageWait(duration);
			}
		}
		[MessageCodeAttribute("E42")]
		public class EnemyStealItem : Command {
			public override void Execute(GameManager gm) {
				// 攻撃方向をセット
				EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[Data.targetNo];
				if (enemy != null) {
					gm.enemyObjectArray[Data.targetNo].GetComponent<EnemyManager>().SetDirection(enemy.direction);
					gm.enemyObjectArray[Data.targetNo].GetComponent<EnemyManager>().SetSpecial();
				}
				gm.MessageWait(1f);
			}
		}
		[MessageCodeAttribute("P141","P220")]
		public class ElementProtected : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"19_EffectDefenseUp", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("protected");
				gm.MessageWait(0.2f);
			}
		}
		[MessageCodeAttribute("P145")]
		public class SleepBomb : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"55_EffectMushroomGas", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("trapExplosion");
				gm.MessageWait(0.6f);
			}
		}
		[MessageCodeAttribute("P62")]
		public class Confused : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"37_EffectConfuse", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("trapPitfall");
				gm.MessageWait(0.6f);
			}
		}
		
		[MessageCodeAttribute("P77")]
		public class SoulInvoke : Command {
			public override void Execute(GameManager gm) {
				// An eventNo of 0 picks the player effect; any other value picks the map effect.
				if (Data.eventNo == 0) {
					// プレイヤーエフェクトを出す
					GameEffectCreator.instance.CreateEffectOnEffectRoot("35_EffectSoulInvoke");
				} else {
					// マップエフェクトを出す
					GameEffectCreator.instance.CreateEffectOnEffectRoot("36_EffectSoulMap");
				}
				gm.MessageWait(0.3f);
			}
		}
		[MessageCodeAttribute("P94","P94A")]
		public class NewRoom : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				if (gm.m_effectCreator != null)
				{
					// The from, to and extra positions are passed straight through to the room
					// effect.
					gm.m_effectCreator.MakeNewRoom(Data.fromPosition.x,
				                                Data.fromPosition.y,
				                                Data.toPosition.x,
				                                Data.toPosition.y,
				                                Data.exPosition.x,
				                                Data.exPosition.y);
				}
				// itemNo is passed to UpdateStatus.
				gm.UpdateStatus(Data.itemNo);
				// 開ける扉を開けっ放しにしてると移動できないの修正
				gm.MessageWait(0.2f);
				SoundManager.PlaySE("newRoomEffect");
				// The doors are set after the wait and the sound.
				gm.SetNewRoomDoors();
			}
		}
		[MessageCodeAttribute("P95")]
		public class NewAisle : Command {
			public override void Execute(GameManager gm) {
				// There is no wait here, unlike NewRoom.
				gm.UpdateStatus(Data.itemNo);
				SoundManager.PlaySE("newRoom");
			}
		}

		[MessageCodeAttribute("P96")]
		public class FangBursted : Command {
			public override void Execute(GameManager gm) {
				// 怪異バーストのカットインを出す
				gm.medalManager.MakeCutinBurst(Data.targetNo, Data.itemNo);
				SoundManager.PlaySE("fangBurst");
				gm.UpdateStatus(0);
				gm.MessageWait(0.6f);
			}
		}
		[MessageCodeAttribute("P120")]
		public class TurnEnd : Command {
			public override void Execute(GameManager gm) {
				// ターン終了時、倒した数が0だったらキルボーナスUIをクリアする
				if (RogueLib.PlayerManager.Instance.playerClass.killCountInTurn == 0) {
					KillBonusManager.instance.Clear();
				}
			}
		}
		//敵を倒したときのボーナス
		[MessageCodeAttribute("P109")]
		public class KillBonus : Command {
			public override void Execute(GameManager gm) {
				// itemNo 1 shows nothing. Other values are cast to KILLTYPE and shown with
				// targetNo and eventNo. The burst point is updated in every case.
				if (Data.itemNo != 1) {
					KillBonusManager.instance.Display((KILLTYPE)Data.itemNo, Data.targetNo, Data.eventNo);
				}
				FangMedalManager.instance.UpdateBurstPoint();
			}
		}
		//roguelib内で行われた強制移動を反映する
		[MessageCodeAttribute("P148")]
		public class MovePlayerDirect : Command {
			public override void Execute(GameManager gm) {
				// The map player is moved to toPosition first. A nonzero itemNo also plays the
				// damage motion with -1.
				gm.UpdateMapPlayer(Data.toPosition);
				
				if(Data.itemNo != 0) {
					// ダメージを受けたのでモーションをセット
					if(gm._playerManager){
						gm._playerManager.SetDamage(-1);
					}
				}
			}
		}
		
		[MessageCodeAttribute("P194","P189")]
		public class DecreaseDamage : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnEffectRoot("Effect238_BounceFang");
				SoundManager.PlaySE("protected");
			}
		}
		[MessageCodeAttribute("P224","P223")]
		public class ArmamanetGuard : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnEffectRoot("Effect239_BounceShield");
				SoundManager.PlaySE("protected");
			}
		}
	}

	/// <summary>
	/// A data holder made of public fields: effect and sound names, a delay and a message.
	/// </summary>
	internal class ShowEffectParam {
		public string EffectName;
		public string SoundName;
		public float Delay;
		public string Message;
	}

	/// <summary>
	/// Like ShowEffectParam, but it also has a color string and a frame count.
	/// </summary>
	internal class FlashScreenParam {
		public string EffectName;
		public string SoundName;
		public string RGBA;
		public int Frame;
		public float Delay;
	}

	namespace GameManagerCommandPresentation {
		[MessageCodeAttribute("P98")]
		public class EnemyPoisoned : Command {
			public override void Execute(GameManager gm) {
				gm.MessageWait(0.3f);
			}
		}

		[MessageCodeAttribute("P101")]
		public class Explosion : Command {
			public override void Execute(GameManager gm) {
				gm.UpdateStatus(0);
				gm.MessageWait(0.5f);
			}
		}
		[MessageCodeAttribute("P43")]
		public class Sleeping : Command {
			public override void Execute(GameManager gm) {
				// The order is effect, sleep motion, wait, then status icon refresh.
				gm.m_effectCreator.CreateEffectOnEffectRoot("Effect210_NewDamageSleep");
				if (gm._playerManager) {
					gm._playerManager.SetSleep(0.15f);
				}
				gm.MessageWait(0.3f);
				if (gm._playerManager) {
					gm._playerManager.UpdateStatusIcon(null);
				}
			}
		}
		[MessageCodeAttribute("P63")]
		public class HpUp : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"22_EffectHpUp", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("recoveryHp");
				gm.UpdateStatus(0);
				gm.MessageWait(0.2f);
			}
		}
		[MessageCodeAttribute("P97")]
		public class RecoverSatiety : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"45_EffectSatiety", Data.fromPosition.x, Data.fromPosition.y);
				 SoundManager.PlaySE("recoveryHp");
				gm.MessageWait(0.2f);
			}
		}
		[MessageCodeAttribute("P108")]
		public class Bind : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"Effect194_NewTrapBind", Data.fromPosition.x, Data.fromPosition.y);
				gm.MessageWait(0.3f);
			}
		}
		[MessageCodeAttribute("P116")]
		public class Swaped : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"44_EffectSwap", Data.fromPosition.x, Data.fromPosition.y);
				// The swap effect plays at both positions.
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"44_EffectSwap", Data.toPosition.x, Data.toPosition.y);
				SoundManager.PlaySE("teleport");
				gm.MessageWait(0.5f);
			}
		}
		[MessageCodeAttribute("P121")]
		public class Convene : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"26_EffectConvene", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("teleport");
				gm.MessageWait(0.3f);
			}
		}
		[MessageCodeAttribute("P122")]
		public class Blowback : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"30_EffectBlowback", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("bindAttack");
				// The damage motion plays only when eventNo is 1 and there is a player manager;
				// this command never waits.
				if (Data.eventNo == 1 && gm._playerManager) {
					// ダメージを受けたのでモーションをセット
					gm._playerManager.SetDamegeMotion();
				}
			}
		}
		[MessageCodeAttribute("P123")]
		public class Silence : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"33_EffectSilence", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("bindAttack");
				gm.MessageWait(0.3f);
			}
		}
		[MessageCodeAttribute("P124")]
		public class MultiSlash : Command {
			public override void Execute(GameManager gm) {
				// エフェクトを出す
				GameEffectCreator.instance.CreateEffectOnMapRoot(
					"34_EffectMultiSlash", Data.fromPosition.x, Data.fromPosition.y);
				SoundManager.PlaySE("criticalHit");
				// The wait happens only when eventNo is nonzero.
				if (Data.eventNo != 0) gm.MessageWait(0.5f);
			}
		}
	}
