/*
 * Turns the live game state (engine system data, stage, map cells, events, player, bag, enemies,
 * floor items, room and spawn data, and an item-name cache) into one binary stream and writes it
 * out as an encrypted, numbered state file. WriteStream produces the byte layout. By default Save
 * builds a fresh snapshot and encrypts it straight to disk. When the "Dev.stateSave" condition
 * holds, SaveBuffer must run first to capture an XOR-masked snapshot in saveData, and Save later
 * unmasks a copy and writes that. StateSaveWaitTimes calls Save only after the nextSaveTime
 * deadline, which each Save call pushes forward.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Ionic.Zlib;
using Newtonsoft.Json;
using RenriRia;
using FileManager;
using Master;
using RogueLib.PLAYER;
using RogueLib.MAP;
using RogueLib.LOGIC;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		/// <summary>
		/// Snapshot filled only by SaveBuffer and held in XOR-masked form. It stays null until
		/// SaveBuffer has run in the buffered mode, and in that mode Save writes nothing while it
		/// is null.
		/// </summary>
		private byte[] saveData;

		/// <summary>
		/// Key whose UTF-8 bytes mask saveData in SaveBuffer and unmask a copy of it in Save. Both
		/// sides must use the same key for the copy to come back as the plain stream.
		/// </summary>
		static readonly string xorKey = "YOUR_XOR_KEY";

		/// <summary>
		/// Deadline in Time.timeSinceLevelLoad seconds after which StateSaveWaitTimes triggers a
		/// save. It starts at 0, so the first check after load saves at once.
		/// </summary>
		private float nextSaveTime = 0.0f;


		private partial class ReadBuffer
		{
			/// <summary>
			/// This part of the nested buffer class adds a room-count field that starts at 0.
			/// Nothing in this part reads or writes it.
			/// </summary>
			public int maxRoomNo = 0;
		};

		/// <summary>
		/// Writes the state to the next numbered file. It does not catch errors from building or
		/// encrypting the data, so they reach the caller after the memory stream is disposed.
		/// </summary>
		public void Save()
		{
			ErrorMessage = string.Empty;

			// When saving is disabled this returns before the deadline is moved.
			// StateSaveWaitTimes will therefore call Save again on its next check.
			if(!isEnableSaveFlag)
			{
				Configure.Condition("Dev",()=>{Debug.Log("Save cancel");});
				return;
			}

			// The deadline is moved before any data is written, so a save that throws still delays
			// the next timed attempt by NEXT_SAVE_TIME.
			nextSaveTime = Time.timeSinceLevelLoad + NEXT_SAVE_TIME;

			bool newLogic = false;

			// newLogic becomes true only if Configure.Condition runs the callback for this
			// condition. That choice decides whether the snapshot is built now or taken from
			// saveData.
			Configure.Condition("Dev.stateSave",()=>{newLogic = true;});

			if(false == newLogic)
			{
				// The file name is the persistent data path, the environment prefix, "_state", the
				// number from GetNextNo("state"), and ".dat".
				string fileName = System.IO.Path.Combine(FileIOManager.PersistentDataPath , WebApiManager.WEBAPI_ENV + "_state" + RenriRia.CS.DataPrefs.GetNextNo("state") + ".dat");
				MemoryStream mstream = new MemoryStream();

				try
				{
					mstream.Seek(0 , System.IO.SeekOrigin.Begin);

					WriteStream(mstream);

					mstream.Flush();

					int hash;
					string mac;
					FileEncryptDecrypt fileCipher = new FileEncryptDecrypt();
					
					// EncryptSave receives the plain serialized bytes and returns a hash and mac.
					// These are then passed to SetNext under the same "state" key that supplied
					// the file number.
					fileCipher.EncryptSave(fileName , rgbKey , mstream.GetBuffer() , out hash , out mac);

					RenriRia.CS.DataPrefs.SetNext("state" , hash , mac);

					{
						// After the new file is written, the older single "_RogueState.bytes" file
						// is removed if present. A failed delete is swallowed so the save still
						// completes.
						string oldFilePath = Path.Combine(Application.persistentDataPath ,WebApiManager.WEBAPI_ENV + "_RogueState.bytes");

						if(File.Exists(oldFilePath))
						{
							try
							{
								File.Delete(oldFilePath);
								Debug.Log("<color=red><b>[delete] RogueState</b></color>");
							}
							catch
							{
							}
						}
					}
				}
				finally
				{
					// Disposes the stream even when WriteStream or EncryptSave throws.
					mstream.Dispose();
				}

				Configure.Condition("SaveLoad.DebugLog.FileName",()=>{Debug.Log("<color=red><b>[save] " + fileName + "</b></color>");});

				Configure.Condition("Dev",()=>{Debug.Log("state save:" + fileName);});
			}
			else
			{
				// In buffered mode nothing is written until SaveBuffer has stored a snapshot.
				if(null == saveData)
				{
					return;
				}

				string fileName = System.IO.Path.Combine(FileIOManager.PersistentDataPath , WebApiManager.WEBAPI_ENV + "_state" + RenriRia.CS.DataPrefs.GetNextNo("state") + ".dat");

				// The unmasking is done on a clone so saveData stays masked. Each later Save can
				// then unmask it again, writing the same snapshot under a new file number every
				// time.
				var buffer = (byte[])saveData.Clone();

				FileManager.FileCrypt.DecryptXOR(buffer , System.Text.Encoding.UTF8.GetBytes(xorKey));

				int hash;
				string mac;
				FileEncryptDecrypt fileCipher = new FileEncryptDecrypt();

				// From here the buffered path matches the default path: encrypt, record hash and
				// mac, and remove the older file.
				fileCipher.EncryptSave(fileName , rgbKey , buffer , out hash , out mac);

				RenriRia.CS.DataPrefs.SetNext("state" , hash , mac);

				{
					string oldFilePath = Path.Combine(Application.persistentDataPath ,WebApiManager.WEBAPI_ENV + "_RogueState.bytes");

					if(File.Exists(oldFilePath))
					{
						try
						{
							File.Delete(oldFilePath);
							Debug.Log("<color=red><b>[delete] RogueState</b></color>");
						}
						catch
						{
						}
					}
				}

				Configure.Condition("SaveLoad.DebugLog.FileName",()=>{Debug.Log("<color=red><b>[save] " + fileName + "</b></color>");});

				Configure.Condition("Dev",()=>{Debug.Log("state save:" + fileName);});
			}
		}

		/// <summary>
		/// Polling entry point for timed saves. It calls Save only once the current time is past
		/// nextSaveTime, and Save then sets the next deadline.
		/// </summary>
		public void StateSaveWaitTimes()
		{
			if(nextSaveTime < Time.timeSinceLevelLoad)
			{
				Save();
			}
		}

		/// <summary>
		/// Captures a snapshot for the buffered mode and does nothing otherwise. Call it before
		/// Save when "Dev.stateSave" is active, or Save has no data to write.
		/// </summary>
		public void SaveBuffer()
		{
			bool newLogic = false;

			Configure.Condition("Dev.stateSave",()=>{newLogic = true;});

			if(false == newLogic)
			{
				return;
			}
			
			var mstream = new MemoryStream();

			try
			{
				mstream.Seek(0 , System.IO.SeekOrigin.Begin);

				WriteStream(mstream);

				mstream.Flush();

				// ToArray copies exactly the bytes written, and it still works after the
				// BinaryWriter inside WriteStream has closed the stream.
				saveData = mstream.ToArray();

				// Masks the snapshot in place, so the held bytes differ from the serialized stream
				// until Save unmasks a copy.
				FileManager.FileCrypt.EncryptXOR(saveData , System.Text.Encoding.UTF8.GetBytes(xorKey));
			}
			finally
			{
				mstream.Dispose();
			}
		}

		/// <summary>
		/// Writes the whole state in a fixed order that a reader must follow field by field.
		/// Section names are written as strings between blocks. The entry counts for delay events,
		/// trigger events, the extra bag, enemies and floor items are written once in the header
		/// block. Those sections themselves carry no count.
		/// </summary>
		void WriteStream(MemoryStream stream)
		{
			var engine = RogueEngine.Instance;
			var map = MapManager.Instance;
			var player = PlayerManager.Instance;
			var enemy = EnemyManager.Instance;
			byte bits;
			int count;

			// Disposing the BinaryWriter also closes the stream passed in, so callers can only
			// read the finished bytes after this method returns.
			using(var writer = new BinaryWriter(stream))
			{
				// BinaryWriter stores each string with a length prefix, so tags such as "game" and
				// the empty placeholder strings are self-delimiting in the stream.
				writer.Write("game");
				
				writer.Write(VERSION);
				
				writer.Write(engine.SystemData.isStartBit);
				writer.Write(engine.SystemData.gameSeed);
				writer.Write(engine.SystemData.stageDropFangs);
				writer.Write(engine.SystemData.bgmAfterContinue);
				writer.Write(engine.SystemData.playGuid);
				// An empty string is still written here and in the later empty slots, so these
				// positions take one zero length byte each.
				writer.Write(string.Empty);
				writer.Write(engine.SystemData.playTime);
				writer.Write((ushort)engine.SystemData.continueCount);
				writer.Write((ushort)engine.SystemData.stageStepCount);
				writer.Write((ushort)engine.SystemData.floorStepCount);
				// Only bit 0x01 is used, and it holds isClear. A cleared game writes 0x01, any
				// other writes 0x00.
				bits = 0;
				if(engine.SystemData.isClear){ bits |= 0x01; }
				writer.Write(bits);

				// Item codes are joined with a comma after each one, including the last. For codes
				// 12 and 40 this gives "12,40,", and an empty list gives "".
				var itemCodeString = new StringBuilder();

				foreach(var item in map.floorAvailableItems)
				{
					itemCodeString.Append(item.ItemCode);
					itemCodeString.Append(",");
				}

				writer.Write("stage");
				writer.Write(string.Empty);
				writer.Write(itemCodeString.ToString());

				writer.Write(RogueDataManager.Random.Seed);
				writer.Write(RogueDataManager.Random.Counter);

				writer.Write(engine.Stage.dungeonId);
				writer.Write(engine.Stage.stageId);
				writer.Write(map.NextStageId);
				writer.Write(engine.Stage.isTeleportReadyFlag);

				// Header counts, each cast to a single byte, say how many entries later sections
				// hold. A reader only sees values from 0 to 255.
				writer.Write((byte)map.delayEventList.Count);
				writer.Write((byte)map.triggerEventList.Count);
				// Fixed slot count matching the 64 entries the "playerBag" loop always writes.
				writer.Write((byte)64);
				writer.Write((byte)player.playerClass.exbag.Count);
				writer.Write((byte)enemy.actionList.Count);
				writer.Write((byte)map.itemDict.Count);

				writer.Write("floor");

				// Cells go row by row, y from 0 to 67 with x from 0 to 41 inside. That is 2856
				// cells in the same order as the y*42+x index used for mapdata1 below.
				for(int y=0;y<68;++y)
				{
					for(int x=0;x<42;++x)
					{
						writer.Write(map.mapArray[x,y].eventCommand);
						writer.Write(map.mapArray[x,y].goalCommand);
						writer.Write(map.mapArray[x,y].damageCommand);
						writer.Write((ushort)map.mapArray[x,y].baseMapChipId);
						writer.Write((ushort)map.mapArray[x,y].backMapChipId);
						writer.Write((ushort)map.mapArray[x,y].backFrontMapChipId);
						writer.Write((ushort)map.mapArray[x,y].frontMapChipId);
						writer.Write(map.mapArray[x,y].roomNo);
						writer.Write(map.mapArray[x,y].enemyNo);
						writer.Write(map.mapArray[x,y].itemNo);
						writer.Write(map.mapArray[x,y].trapExcelId);
						writer.Write(map.mapArray[x,y].floorBit);
						writer.Write(map.mapArray[x,y].elementPositiveBit);
						writer.Write(map.mapArray[x,y].elementNegativeBit);
						writer.Write(map.mapArray[x,y].walkMoveBit);
						writer.Write(map.mapArray[x,y].flyMoveBit);
						writer.Write(map.mapArray[x,y].directAttackBit);
						writer.Write(map.mapArray[x,y].rangeAttackBit);
						writer.Write((byte)map.mapArray[x,y].enemyDirection);
						writer.Write(map.mapArray[x,y].isObstacles);
						writer.Write(map.mapArray[x,y].isSlantProtection);
						// First flag byte per cell: door 0x80, walk 0x40, teleport 0x20, haze
						// 0x01, fog 0x02, mist 0x04. A cell with door and fog set writes 0x82.
						bits = 0;
						if(map.mapArray[x,y].isDoorBit != 0){ bits |= 0x80; }
						if(map.mapArray[x,y].isWalkBit != 0){ bits |= 0x40; }
						if(map.mapArray[x,y].isTeleportBit != 0){ bits |= 0x20; }
						if(map.mapArray[x,y].isHazeBit != 0){ bits |= 0x01; }
						if(map.mapArray[x,y].isFogBit != 0){ bits |= 0x02; }
						if(map.mapArray[x,y].isMistBit != 0){ bits |= 0x04; }
						writer.Write(bits);
						// Second flag byte per cell uses 0x02 through 0x80 and leaves 0x01 clear.
						// A cell with monster house and minimap set writes 0x42.
						bits = 0;
						if(map.mapArray[x,y].isMonsterHouseBit != 0){ bits |= 0x02; }
						if(map.mapArray[x,y].isViewTrapBit != 0){ bits |= 0x04; }
						if(map.mapArray[x,y].isBossHouseBit != 0){ bits |= 0x08; }
						if(map.mapArray[x,y].isWalkmapBit != 0){ bits |= 0x10; }
						if(map.mapArray[x,y].isViewmapBit != 0){ bits |= 0x20; }
						if(map.mapArray[x,y].isMinimapBit != 0){ bits |= 0x40; }
						if(map.mapArray[x,y].isPlusTurnBit != 0){ bits |= 0x80; }
						writer.Write(bits);
					}
				}

				// Entries follow with no count of their own; the reader takes it from the header
				// byte. Point coordinates fit in a byte because the map is 42 by 68.
				writer.Write("delayEvent");
				count = map.delayEventList.Count;

				for(int i=0;i<count;++i)
				{
					writer.Write(map.delayEventList[i].function);
					writer.Write(map.delayEventList[i].param);
					writer.Write(map.delayEventList[i].delayTime);
					writer.Write(map.delayEventList[i].deleteFlag);
					writer.Write((byte)map.delayEventList[i].point.x);
					writer.Write((byte)map.delayEventList[i].point.y);
				}

				writer.Write("triggerEvent");
				count = map.triggerEventList.Count;

				for(int i=0;i<count;++i)
				{
					writer.Write(map.triggerEventList[i].TargetId);
					writer.Write(map.triggerEventList[i].command);
					writer.Write(map.triggerEventList[i].goalCommand);
					writer.Write((byte)map.triggerEventList[i].point.x);
					writer.Write((byte)map.triggerEventList[i].point.y);
					writer.Write((byte)map.triggerEventList[i].triggerType);
					writer.Write(map.triggerEventList[i].isActiveBit);
				}

				// Player block: an empty placeholder, rates and counters, stats, status turn
				// counts, brave and kill state, equipment, and element values.
				writer.Write("player");
				
				var pc = player.playerClass;
				
				writer.Write(string.Empty);
				writer.Write(pc.recoveryPoint);
				writer.Write(pc.stepRate);
				writer.Write(pc.burstRate);
				writer.Write(pc.goldRate);
				writer.Write(pc.expRate);
				writer.Write(pc.itemRate);
				writer.Write(pc.armRate);
				writer.Write(pc.exStackItemRate);
				writer.Write((uint)pc.experience);
				writer.Write((uint)pc.visitRoomBit);
				writer.Write((uint)pc.gold);
				writer.Write((ushort)pc.fang);
				// A non-positive hit point is stored as 0, so a dead or overkilled player never
				// saves a negative value.
				if(pc.hitPoint <= 0)
				{
					writer.Write(0);
				}
				else
				{
					writer.Write(pc.hitPoint);
				}
				writer.Write(pc.maxHitPoint);
				writer.Write(pc.countSacrifice);
				writer.Write((ushort)pc.tacticalPoint);
				writer.Write((ushort)pc.attack);
				writer.Write((ushort)pc.defense);
				writer.Write((ushort)pc.adjust.maxHP);
				writer.Write((ushort)pc.adjust.maxHP2);
				writer.Write((ushort)pc.adjust.attack);
				writer.Write((ushort)pc.adjust.attackItem);
				writer.Write((ushort)pc.adjust.defense);
				writer.Write((ushort)pc.adjust.defenseItem);
				writer.Write((ushort)pc.adjust.critical);
				writer.Write((ushort)pc.adjust.miss);
				writer.Write((ushort)pc.adjust.sneak);
				writer.Write((ushort)pc.adjust.cureRate);
				writer.Write((ushort)pc.adjust.getGold);
				writer.Write((ushort)pc.maxCost);
				writer.Write((ushort)pc.cost);
				writer.Write((ushort)0);
				writer.Write((ushort)pc.satiety);
				writer.Write((ushort)pc.adjust.satiety);
				writer.Write((ushort)pc.maxSatiety);
				writer.Write((short)pc.agilityCounter);
				writer.Write((short)pc.agility);
				writer.Write(pc.name);
				
				{
					// The collected fangs are stored as a single JSON string, so this one field
					// has a variable length.
					var json = JsonConvert.SerializeObject(pc.getFangs);
					writer.Write(json);
				}

				// Position, direction, percentages and the status turn counts are each narrowed to
				// one byte.
				writer.Write((byte)pc.position.x);
				writer.Write((byte)pc.position.y);
				writer.Write((byte)pc.direction);
				writer.Write((byte)pc.attackPercent);
				writer.Write((byte)pc.defensePercent);
				writer.Write((byte)pc.strengthPercent);
				writer.Write((byte)pc.inRoomNo);
				writer.Write((byte)pc.turnCounter);
				writer.Write((byte)pc.level);
				writer.Write((byte)pc.arrow);
				writer.Write((byte)pc.sleepRateCount);
				writer.Write((byte)pc.deepSleepRateCount);
				writer.Write((byte)pc.dormantRateCount);
				writer.Write((byte)pc.bindRateCount);
				writer.Write((byte)pc.stunRateCount);
				writer.Write((byte)pc.poisonRateCount);
				writer.Write((byte)pc.paralysisRateCount);
				writer.Write((byte)pc.blindRateCount);
				writer.Write((byte)pc.hallucinatoryRateCount);
				writer.Write((byte)pc.confuseRateCount);
				writer.Write((byte)pc.petrificationRateCount);
				writer.Write((byte)pc.weakenedRateCount);
				writer.Write((byte)pc.powerUpRateCount);
				writer.Write((byte)pc.powerDownRateCount);
				writer.Write((byte)pc.berserkRateCount);
				writer.Write((byte)pc.protectRateCount);
				writer.Write((byte)pc.silenceRateCount);
				writer.Write((byte)pc.shellRateCount);
				writer.Write((byte)pc.sneakRateCount);
				writer.Write((byte)pc.invisibleRateCount);
				writer.Write((byte)pc.regenRateCount);
				writer.Write((byte)pc.hasteRateCount);
				writer.Write((byte)pc.slowRateCount);
				writer.Write((byte)pc.mapEyeRateCount);
				writer.Write((byte)pc.enemyEyeRateCount);
				writer.Write((byte)pc.itemEyeRateCount);
				writer.Write((byte)pc.trapEyeRateCount);
				writer.Write((byte)pc.invincibleRateCount);
				writer.Write((byte)pc.sleepParalysisRateCount);
				writer.Write((byte)pc.keepBraveRateCount);
				writer.Write((byte)pc.damageFloorRateCount);
				writer.Write((byte)pc.skillReadyRateCount);
				writer.Write((byte)pc.sealRateCount);
				writer.Write((byte)pc.attributeFireRateCount);
				writer.Write((byte)pc.attributeWaterRateCount);
				writer.Write((byte)pc.attributeTreeRateCount);
				writer.Write((byte)pc.attributeLightRateCount);
				writer.Write((byte)pc.attributeDarkRateCount);
				writer.Write(pc.amplifierDamageFloor);
				writer.Write(pc.amplifierAttributeFire);
				writer.Write(pc.amplifierAttributeWater);
				writer.Write(pc.amplifierAttributeTree);
				writer.Write(pc.amplifierAttributeLight);
				writer.Write(pc.amplifierAttributeDark);
				writer.Write((byte)pc.strength);
				writer.Write((byte)pc.maxStrength);
				writer.Write((byte)pc.additionalHunger);
				writer.Write((byte)pc.hungerCounter);
				writer.Write(pc.nextAttackMustHit);
				writer.Write(pc.nextAttackMustCritical);
				writer.Write(pc.IsBraveZoneSoul);
				writer.Write(pc.IsSatietyZeroTurn);
				writer.Write(pc.braveChainInTurn);
				writer.Write(pc.braveSkillInTurn);
				// The 15 brave-skill flags are packed five per byte using bits 0x01, 0x10, 0x20,
				// 0x40 and 0x80, leaving 0x02 to 0x08 unused. With flags 5 and 7 set, the second
				// byte is 0x01|0x20 = 0x21.
				bits = 0;
				if(pc.braveSkillsInTurn[0]){ bits |= 0b00000001; }
				if(pc.braveSkillsInTurn[1]){ bits |= 0b00010000; }
				if(pc.braveSkillsInTurn[2]){ bits |= 0b00100000; }
				if(pc.braveSkillsInTurn[3]){ bits |= 0b01000000; }
				if(pc.braveSkillsInTurn[4]){ bits |= 0b10000000; }
				writer.Write(bits);
				bits = 0;
				if(pc.braveSkillsInTurn[5]){ bits |= 0b00000001; }
				if(pc.braveSkillsInTurn[6]){ bits |= 0b00010000; }
				if(pc.braveSkillsInTurn[7]){ bits |= 0b00100000; }
				if(pc.braveSkillsInTurn[8]){ bits |= 0b01000000; }
				if(pc.braveSkillsInTurn[9]){ bits |= 0b10000000; }
				writer.Write(bits);
				bits = 0;
				if(pc.braveSkillsInTurn[10]){ bits |= 0b00000001; }
				if(pc.braveSkillsInTurn[11]){ bits |= 0b00010000; }
				if(pc.braveSkillsInTurn[12]){ bits |= 0b00100000; }
				if(pc.braveSkillsInTurn[13]){ bits |= 0b01000000; }
				if(pc.braveSkillsInTurn[14]){ bits |= 0b10000000; }
				writer.Write(bits);
				writer.Write(pc.killCountInTurn);
				writer.Write(pc.killChainCount);
				writer.Write(pc.overkillCount);
				writer.Write((int)pc.killType);
				writer.Write(pc.killTypeParam);
				writer.Write(pc.braveChainCount);
				// Active-turn flag alone in bit 0x01, followed by a byte with night eye 0x01,
				// forced turn recovery 0x02, used item 0x04 and used skill 0x08.
				bits = 0;
				if(pc.IsActiveTurn){ bits |= 0b00000001; }
				writer.Write(bits);
				bits = 0;
				if(pc.IsNightEye){ bits |= 0b00000001; }
				if(pc.IsCompulsionTurnRecovery){ bits |= 0b00000010; }
				if(pc.IsUsedItem){ bits |= 0b00000100; }
				if(pc.IsUsedSkill){ bits |= 0b00001000; }
				writer.Write(bits);
				writer.Write(pc.countKilledEnemy);
				writer.Write(pc.countSwingStaff);
				writer.Write(pc.countShotArrow);
				writer.Write(pc.countReadScrool);
				writer.Write(pc.countDrinkPotion);
				writer.Write(pc.countUseSkill);
				writer.Write(pc.countBootedTrap);
				writer.Write(pc.countMaxCombo);
				writer.Write(pc.countMaxHitPoint);
				// A fixed int zero follows the counters, so the field count stays the same.
				writer.Write(0);

				// Exactly three fang slots are written. An empty slot writes zeros and false in
				// place of the fang's fields, so the reader meets the same sequence of values for
				// every slot.
				for(int i=0;i<3;++i)
				{
					writer.Write(string.Empty);

					if(pc.equippedFangs[i].fang != null)
					{
						writer.Write(pc.equippedFangs[i].fang.Id);
						writer.Write(pc.equippedFangs[i].burstCost);
						writer.Write(pc.equippedFangs[i].burstPoint);
						writer.Write(pc.equippedFangs[i].skillCooldown);
						writer.Write(pc.equippedFangs[i].bursted);
					}
					else
					{
						writer.Write((long)0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(false);
					}
				}

				// Used fang ids are count-prefixed, unlike the header-counted sections.
				writer.Write(pc.usedFangIds.Count);

				for(int i=0;i<pc.usedFangIds.Count;++i)
				{
					writer.Write(pc.usedFangIds[i]);
				}

				// Armament slots are prefixed with the array length. Each slot writes 15 values,
				// and an empty one writes a long zero followed by fourteen int zeros.
				writer.Write(pc.equippedArmament.Length);

				for(int i=0;i<pc.equippedArmament.Length;++i)
				{
					if(pc.equippedArmament[i].armament != null)
					{
						writer.Write(pc.equippedArmament[i].armament.Id);
						writer.Write(pc.equippedArmament[i].armament.ArmId);
						writer.Write(pc.equippedArmament[i].armament.Level);
						writer.Write(pc.equippedArmament[i].armament.FixedHp);
						writer.Write(pc.equippedArmament[i].armament.FixedAttack);
						writer.Write(pc.equippedArmament[i].armament.FixedDefense);
						writer.Write(pc.equippedArmament[i].armament.SlotNum);
						writer.Write(pc.equippedArmament[i].armament.SoulId0);
						writer.Write(pc.equippedArmament[i].armament.SoulLevel0);
						writer.Write(pc.equippedArmament[i].armament.SoulId1);
						writer.Write(pc.equippedArmament[i].armament.SoulLevel1);
						writer.Write(pc.equippedArmament[i].armament.SoulId2);
						writer.Write(pc.equippedArmament[i].armament.SoulLevel2);
						writer.Write(pc.equippedArmament[i].armament.SoulId3);
						writer.Write(pc.equippedArmament[i].armament.SoulLevel3);
					}
					else
					{
						writer.Write((long)0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
						writer.Write(0);
					}
				}

				// Eight element pairs are written as short values, attack and defense interleaved
				// per element.
				for(int i=0;i<8;++i)
				{
					writer.Write((short)pc.elementAttack[i]);
					writer.Write((short)pc.elementDefense[i]);
				}

				// All 64 bag slots are written whether used or not. The flag byte uses 0x01 to
				// 0x20 for notification, equipment, judged, cursed, coated and picked-up.
				writer.Write("playerBag");

				for(int i=0;i<64;++i)
				{
					writer.Write(pc.bag[i].param);
					writer.Write(pc.bag[i].sortValue);
					writer.Write((ushort)pc.bag[i].excelId);
					writer.Write((byte)pc.bag[i].itemNo);
					writer.Write((byte)pc.bag[i].parentNo);
					writer.Write((byte)pc.bag[i].durability);
					writer.Write((byte)pc.bag[i].attackAdjust);
					writer.Write((byte)pc.bag[i].defenseAdjust);
					writer.Write((byte)pc.bag[i].attackPercent);
					writer.Write((byte)pc.bag[i].defensePercent);
					writer.Write((byte)pc.bag[i].stackCount);
					writer.Write((byte)pc.bag[i].fitted);
					bits = 0;
					if(pc.bag[i].IsGetNotification){ bits |= 0x01; }
					if(pc.bag[i].IsEquipment){ bits |= 0x02; }
					if(pc.bag[i].IsJudge){ bits |= 0x04; }
					if(pc.bag[i].IsCurse){ bits |= 0x08; }
					if(pc.bag[i].IsCoating){ bits |= 0x10; }
					if(pc.bag[i].IsPickuped){ bits |= 0x20; }
					writer.Write(bits);
				}

				// Extra bag entries are id and amount pairs; their count is the header byte.
				writer.Write("playerExBag");

				foreach(var item in pc.exbag)
				{
					writer.Write(item.itemId);
					writer.Write(item.itemNum);
				}

				// Only enemies whose codes are in actionList are written, each looked up in
				// enemyClasses, in list order. A non-positive hit point is stored as 0, as for the
				// player.
				writer.Write("enemy");

				foreach(int code in enemy.actionList)
				{
					var e = enemy.enemyClasses[code];

					writer.Write(string.Empty);
					writer.Write(e.DriverParamToString());
					writer.Write(e.powerUpValue);
					writer.Write(e.floatParam1);
					writer.Write(e.floatParam2);
					writer.Write(e.floatParam3);
					writer.Write(e.floatParam4);
					writer.Write(e.intParam1);
					writer.Write(e.intParam2);
					writer.Write(e.intParam3);
					writer.Write(e.intParam4);
					writer.Write(e.excelId);
					writer.Write(e.mimeticExcelId);
					writer.Write(e.prefabId);
					if(e.hitPoint <= 0)
					{
						writer.Write(0);
					}
					else
					{
						writer.Write(e.hitPoint);
					}
					writer.Write(e.maxHitPoint);
					writer.Write((ushort)e.tacticalPoint);
					writer.Write((ushort)e.attack);
					writer.Write((ushort)e.defense);
					writer.Write((ushort)e.haveExperience);
					writer.Write((ushort)e.gold);
					writer.Write((ushort)e.haveFangNo);
					writer.Write((ushort)e.haveFangLevel);
					writer.Write((ushort)e.haveFangPlusHp);
					writer.Write((ushort)e.haveFangPlusAttack);
					writer.Write((ushort)e.haveFangPlusDefense);
					writer.Write((short)e.agilityCounter);
					writer.Write((short)e.agility);
					writer.Write((byte)e.enemyNo);
					writer.Write((byte)e.position.x);
					writer.Write((byte)e.position.y);
					writer.Write((byte)e.targetPosition.x);
					writer.Write((byte)e.targetPosition.y);
					writer.Write((byte)e.direction);
					writer.Write((byte)e.level);
					writer.Write((byte)e.moveWaitCounter);
					writer.Write((byte)e.sleepRateCount);
					writer.Write((byte)e.deepSleepRateCount);
					writer.Write((byte)e.dormantRateCount);
					writer.Write((byte)e.bindRateCount);
					writer.Write((byte)e.bind2RateCount);
					writer.Write((byte)e.stunRateCount);
					writer.Write((byte)e.poisonRateCount);
					writer.Write((byte)e.paralysisRateCount);
					writer.Write((byte)e.blindRateCount);
					writer.Write((byte)e.hallucinatoryRateCount);
					writer.Write((byte)e.confuseRateCount);
					writer.Write((byte)e.petrificationRateCount);
					writer.Write((byte)e.weakenedRateCount);
					writer.Write((byte)e.powerUpRateCount);
					writer.Write((byte)e.powerDownRateCount);
					writer.Write((byte)e.berserkRateCount);
					writer.Write((byte)e.protectRateCount);
					writer.Write((byte)e.silenceRateCount);
					writer.Write((byte)e.silence2RateCount);
					writer.Write((byte)e.shellRateCount);
					writer.Write((byte)e.sneakRateCount);
					writer.Write((byte)e.invisibleRateCount);
					writer.Write((byte)e.regenRateCount);
					writer.Write((byte)e.hasteRateCount);
					writer.Write((byte)e.slowRateCount);
					writer.Write((byte)e.invincibleRateCount);
					writer.Write((byte)e.sleepParalysisRateCount);
					writer.Write((byte)e.skillReadyRateCount);
					writer.Write((byte)e.sealRateCount);
					writer.Write((byte)e.haveItemNo);
					writer.Write((byte)e.inRoomNo);
					writer.Write((byte)e.turnCounter);
					writer.Write((byte)e.elementType);
					writer.Write((byte)e.actionMode);
					writer.Write((byte)e.moveStopCounter);
					bits = 0;
					if(e.IsActiveTurn){ bits |= 0x01; }
					writer.Write(bits);
					bits = 0;
					if(e.IsViewPlayer){ bits |= 0x01; }
					if(e.IsAttackedPlayer){ bits |= 0x02; }
					if(e.IsMinimap){ bits |= 0x04; }
					if(e.IsEscapePlayer){ bits |= 0x08; }
					if(e.IsDangerEscape){ bits |= 0x10; }
					writer.Write(bits);
					bits = 0;
					if(e.IsBitParam1){ bits |= 0b00000001; }
					if(e.IsBitParam2){ bits |= 0b00000010; }
					if(e.IsBitParam3){ bits |= 0b00000100; }
					if(e.IsBitParam4){ bits |= 0b00001000; }
					if(e.IsBitParam5){ bits |= 0b00010000; }
					if(e.IsBitParam6){ bits |= 0b00100000; }
					if(e.IsBitParam7){ bits |= 0b01000000; }
					if(e.IsBitParam8){ bits |= 0b10000000; }
					writer.Write(bits);
				}

				writer.Write("item");

				// Floor items follow dictionary enumeration order with no keys written. The flag
				// byte uses 0x01 to 0x20 and 0x80, and leaves 0x40 clear.
				foreach(var item in map.itemDict)
				{
					writer.Write(item.Value.param);
					writer.Write((ushort)item.Value.excelId);
					writer.Write((ushort)item.Value.stackCount);
					writer.Write((byte)item.Value.itemNo);
					writer.Write((byte)item.Value.parentNo);
					writer.Write((byte)item.Value.durability);
					writer.Write((byte)item.Value.attackAdjust);
					writer.Write((byte)item.Value.defenseAdjust);
					writer.Write((byte)item.Value.attackPercent);
					writer.Write((byte)item.Value.defensePercent);
					bits = 0;
					if(item.Value.IsGetNotification){ bits |= 0x01; }
					if(item.Value.IsFloor){ bits |= 0x02; }
					if(item.Value.IsJudge){ bits |= 0x04; }
					if(item.Value.IsCurse){ bits |= 0x08; }
					if(item.Value.IsCoating){ bits |= 0x10; }
					if(item.Value.IsPickuped){ bits |= 0x20; }
					if(item.Value.IsShow){ bits |= 0x80; }
					writer.Write(bits);
				}

				// One byte per map cell, indexed y*42+x. The cell at x=3, y=2 lands at index 87.
				int blockSize = 42 * 68;
				byte[] mapdataBits = new byte[blockSize];

				for(int i=0;i<map.startPointList.Count;++i)
				{
					// Start points set 0x10 and teleport points set 0x20. Both are OR-ed, so a
					// cell that is both ends up as 0x30.
					mapdataBits[(map.startPointList[i].y * 42) + map.startPointList[i].x] |= 0x10;
				}
				for(int i=0;i<map.teleportPointList.Count;++i)
				{
					mapdataBits[(map.teleportPointList[i].y * 42) + map.teleportPointList[i].x] |= 0x20;
				}
				for(int i=0;i<map.goalPointList.Count;++i)
				{
					// A goal point's own Value is OR-ed in as a byte, combining with any start or
					// teleport bits already set on that cell.
					mapdataBits[(map.goalPointList[i].y * 42) + map.goalPointList[i].x] |= (byte)map.goalPointList[i].Value;
				}

				writer.Write("mapdata1");
				for(int i=0;i<blockSize;++i)
				{
					writer.Write(mapdataBits[i]);
				}

				writer.Write("mapdata2");
				writer.Write((ushort)map.maxRoomNo);
				// Rooms are written for keys 1 through maxRoomNo inclusive, so roomDict must hold
				// each of those keys. With maxRoomNo 0 only the ushort 0 is written. Each room
				// writes its command, then a count and x,y pairs, then a count and key,value mask
				// pairs.
				for(int i=1;i<=map.maxRoomNo;++i)
				{
					writer.Write(map.roomDict[i].eventCommand);
					writer.Write((ushort)map.roomDict[i].position.Count);
					for(int j=0;j<map.roomDict[i].position.Count;++j)
					{
						writer.Write((ushort)map.roomDict[i].position[j].x);
						writer.Write((ushort)map.roomDict[i].position[j].y);
					}
					writer.Write((ushort)map.roomDict[i].maskPattern.Count);
					foreach(var mask in map.roomDict[i].maskPattern)
					{
						writer.Write((ushort)mask.Key);
						writer.Write((ushort)mask.Value);
					}
				}

				writer.Write("mapdata3");
				// Spawn point groups are prefixed by a one-byte group count. Each group writes its
				// key, a ushort entry count, and per entry a byte x, byte y and its value.
				writer.Write((byte)map.enemyPointDictList.Count);
				foreach(var keyValue in map.enemyPointDictList)
				{
					writer.Write((ushort)keyValue.Key);
					writer.Write((ushort)keyValue.Value.Count);
					for(int j=0;j<keyValue.Value.Count;++j)
					{
						writer.Write((byte)keyValue.Value[j].x);
						writer.Write((byte)keyValue.Value[j].y);
						writer.Write(keyValue.Value[j].Value);
					}
				}

				writer.Write("itemNameCache");
				// The item-name cache comes from ExcelDataManager. Each entry writes its key, the
				// id as a ushort, and a byte with 0x01 set when the entry is judged.
				writer.Write((ushort)ExcelDataManager.Instance.DummyItemNoDict.Count);
				foreach(var keyValue in ExcelDataManager.Instance.DummyItemNoDict)
				{
					writer.Write(keyValue.Key);
					writer.Write((ushort)keyValue.Value.id);
					bits = 0;
					if(keyValue.Value.isJudge)
					{
						bits |= 0x01;
					}
					writer.Write(bits);
				}
			}
		}
	}
}
