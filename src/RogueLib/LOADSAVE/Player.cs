using System.Collections.Generic;

namespace RogueLib.LOADSAVE
{
    // プレイヤー情報
    internal struct Player
    {
        // リセット
        public void Reset()
        {
            // Reset sets only the arrays and the armament fields, and every scalar field keeps its
            // value. A default Player has null arrays until Reset runs. Lengths are 8 element
            // slots and 3 entries per fang array.
            elementAttack = new short[8];
            elementDefense = new short[8];
            // Entries start as empty strings rather than null.
            fangSkillparam = new string[] { string.Empty, string.Empty, string.Empty };
            fangId = new long[3];
            fangBurstCost = new int[3];
            fangBursted = new bool[3];
            fangBurstPoint = new int[3];
            fangSkillCooldown = new int[3];
            // This starts empty rather than null, so it can be enumerated before any fang id is
            // recorded.
            usedFangIds = new long[0];

            // The count and the list both start at zero.
            armamentCount = 0;
            armament = new List<ARMAMENT>();
        }

        /// <summary>
        /// Player is a struct, so assignment copies the scalar fields. The arrays and the armament
        /// list are references shared between the copies.
        /// </summary>
        public string exParam;          // 空白
        public float recoveryPoint;  // 自然回復
        public float stepRate;       // 移動歩数カウンタ
        public float burstRate;      // バースト値
        public float goldRate;       // 収集ゴールド量比率
        public float expRate;        // 収集経験値量比率
        public float itemRate;       // 発見アイテム量比率
        public float armRate;        // 発見素材量比率
        public float exStackItemRate;// 追加発見スタック可能アイテム量比率
        /// <summary>
        /// uint and ushort fields wrap rather than go negative in unchecked code. Example: a ushort
        /// at 0 minus 1 becomes 65535.
        /// </summary>
        public uint experience;         // レベルアップまでの残り経験値
        public uint visitRoomBit;       // 訪れたことのある部屋の番号ビット
        public uint gold;               // 所持金
        public ushort fang;              // 現在の装着牙
        public int hitPoint;             // 現在の体力：変更時は他にも変えなければならないものがあるので注意
        public int maxHitPoint;          // 現在の最大体力
        public int countSacrifice;       // 生贄カウント
        public ushort tacticalPoint;     // 総合的な強さの指標

        public ushort attack;            // 攻撃力
        public ushort defense;           // 防御力
        public ushort maxHP_adjust;      // 最大体力補正カウンタ(このカウンタが60になると1上がる)
        public ushort maxHP2_adjust;     // 最大体力2補正カウンタ(同上、上限値も上げる)
        public ushort attack_adjust;     // 攻撃力補正カウンタ(同上)
        public ushort attackItem_adjust; // 装備武器 攻撃補正補正カウンタ(同上)
        public ushort defense_adjust;    // 装備体防御補正カウンタ(同上)
        public ushort defenseItem_adjust;// 装備防具 防御補正補正カウンタ
        public ushort critical_adjust;   // 会心の一撃確率補正カウンタ(100になると、会心の一撃確率が上がる)
        public ushort miss_adjust;       // ミス確率補正カウンタ(同上)
        public ushort sneak_adjust;      // 罠の回避確率補正カウンタ(同上)
        public ushort cure_rate_adjust;  // 回復効果補正カウンタ(同上)
        /// <summary>
        /// The 6000 threshold fits within ushort's 65535 limit.
        /// </summary>
        public ushort getgold_adjust;    // 「トレジャーハンター」スキル ゴールド入手補正カウンタ (6000になると、予定の2倍のゴールドを入手)

        public ushort maxCost;           // 最大消費AP
        public ushort cost;              // 現在の消費AP 

        public ushort playerFangCount;   // 入手した牙のカウンタ

        public ushort satiety;           // 空腹度
        public ushort satiety_adjust;    // 空腹度補正値 (clearSatiety_adjust 毎に -- )
        public ushort maxSatiety;        // 満腹度:2000で満腹
        public short agilityCounter;       // 鈍足、俊足状態のターンカウンタ
        public short agility;              // 鈍足：マイナス 俊足：プラス 通常行動を0としたときのターン数加算値：技重ねがけ時のコストを再現するために持つ
        public string name;                // 自分でつけた名前
        public string getFangs;            // 入手牙リスト：形式は「 <牙の種類 (0:紅 1:蒼 2:紫 3:黄) 0byte> <入手した登場順 0byte> 」の繰り返し
        public string getFangsList;       // 入手済み牙件数：全スタミナパラメータの要素分、インクリメントしていく
        public string getFangsLevelList;   // 牙の入手数：入手が済んでいないスタミナでのみインクリメント

        /// <summary>
        /// A byte holds 0..255, which covers the 42 by 68 grid checked by POINTHelper.InMapArray.
        /// </summary>
        public byte position_x;           // プレイヤーの現在位置(X座標)
        public byte position_y;           // プレイヤーの現在位置(Y座標)
        public byte direction;            // プレイヤーの現在向き
        public byte attackPercent;        // 攻撃力補正率
        public byte defensePercent;       // 防御力補正率
        public byte strengthPercent;      // 能力値補正率
        public byte inRoomNo;             // 滞在部屋番号
        public byte turnCounter;          // ターンカウンタ
        /// <summary>
        /// A byte caps level at 255.
        /// </summary>
        public byte level;                // プレイヤーレベル：当面４０まで
        public byte arrow;                // 保有矢数
        public byte sleepRateCount;       // 眠り状態　残りターン数(4 3 2 1 0)
        public byte deepSleepRateCount;   // 爆睡状態　残りターン数(4 3 2 1 0)
        public byte dormantRateCount;     // 攻睡状態　残りターン数(4 3 2 1 0)
        public byte bindRateCount;        // 拘束状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte stunRateCount;        // 呪縛状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte poisonRateCount;      // 毒　状態　残りターン数(9 8 7 6 5 4 3 2 1 0)
        public byte paralysisRateCount;   // 麻痺状態　残りターン数(4 3 2 1 0)
        public byte blindRateCount;       // 暗闇状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte hallucinatoryRateCount;   // 幻惑状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte confuseRateCount;     // 混乱状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte petrificationRateCount;   // 石化　状態　残りターン数(4 3 2 1 0)
        public byte weakenedRateCount;    // 衰弱状態　残りターン数(10 9 8 7 6 5 4 3 2 1 0)
        public byte powerUpRateCount;     // 強化状態　残りターン数(3 2 1 0)
        public byte powerDownRateCount;   // 弱体状態　残りターン数(3 2 1 0)
        public byte berserkRateCount;     // 凶暴状態　残りターン数(3 2 1 0)
        public byte protectRateCount;     // 守護状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte silenceRateCount;     // 沈黙状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte shellRateCount;       // 防御状態　残りターン数(3 2 1 0)
        public byte sneakRateCount;       // 隠密状態　残りターン数(0x1F 0x1A 0x0F 0x0A 0x05)
        public byte invisibleRateCount;   // 透明状態　残りターン数(0x1F 0x1A 0x0F 0x0A 0x05)
        public byte regenRateCount;       // 再生　状態　残りターン数(8 7 6 5 4 3 2 1 0)
        public byte hasteRateCount;       // 加速状態　残りターン数(5 4 3 2 1 0)
        public byte slowRateCount;        // 減速状態　残りターン数(5 4 3 2 1 0)
        public byte mapEyeRateCount;      // 地図眼状態　残りターン数(9 8 7 6 5 4 3 2 1 0)
        public byte enemyEyeRateCount;    // 敵眼状態　残りターン数(9 8 7 6 5 4 3 2 1 0)
        public byte itemEyeRateCount;     // 宝物眼状態　残りターン数(5 4 3 2 1 0)
        public byte trapEyeRateCount;     // 罠眼状態　残りターン数(5 4 3 2 1 0)
        public byte invincibleRateCount;  // 無敵状態　残りターン数(6 5 4 3 2 1 0)
        public byte sleepParalysisRateCount;  // 金縛状態　残りターン数(9 8 7 6 5 4 3 2 1 0)
        public byte keepBraveRateCount;   // 無豪状態　残りターン数(9 8 7 6 5 4 3 2 1 0)
        public byte skillReadyRateCount;  // 備え状態　残りターン数(3 2 1 0)
        public byte sealRateCount;        // 封印状態　残りターン数(3 2 1 0)
        public byte damageFloorRateCount; // ダメージ床回避状態　残りターン数(4 3 2 1 0)
        public byte attributeFireRateCount;   // 火属性体性状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte attributeWaterRateCount;  // 水属性体性状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte attributeTreeRateCount;   // 樹属性体性状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte attributeLightRateCount;  // 光属性体性状態　残りターン数(7 6 5 4 3 2 1 0)
        public byte attributeDarkRateCount;   // 闇属性体性状態　残りターン数(7 6 5 4 3 2 1 0)
        public float amplifierDamageFloor;    // ダメージ床回避補正倍率：状態 4 で x0.500000, 3 で x0.600000, 2 で x0.750000 1 で x0.900000
        public float amplifierAttributeFire;  // 火属性補正倍率：状態 7 で x0.500000, 6 で x0.600000, 5で x0.700000 4で x0.800000
        public float amplifierAttributeWater; // 水属性補正倍率：状態 7 で x0.500000, 6 で x0.600000, 5で x0.700000 4で x0.800000
        public float amplifierAttributeTree;  // 樹属性補正倍率：状態 7 で x0.500000, 6 で x0.600000, 5で x0.700000 4で x0.800000
        public float amplifierAttributeLight; // 光属性補正倍率：状態 7 で x0.500000, 6 で x0.600000, 5で x0.700000 4で x0.800000
        public float amplifierAttributeDark;  // 闇属性補正倍率：状態 7 で x0.500000, 6 で x0.600000, 5で x0.700000 4で x0.800000

        public byte strength;             // 現在のスタミナ
        public byte maxStrength;          // 最大スタミナ
        public byte additionalHunger;     // 増加速度増加(｢力の腹時計｣の効果)
        public byte hungerCounter;        // 空腹カウンタ：8 ステップに1ずつ増加 16 で一度０に戻る

        public bool nextAttackMustHit;    // 次の攻撃は絶対当たるか
        public bool nextAttackMustCritical;// 次の攻撃は会心の一撃か
        public bool isBraveZoneSoul;      // ブレイブストーン効果が有効か
        public bool isSatietyZeroTurn;    // 満腹度が０の間、ターンを回した回数をインクリメントする
        public bool braveChainInTurn;     // 勇敢チェインカウンタ増加フラグ：ターン中にカウンタを増やしたか
        public bool braveSkillInTurn;     // 勇敢状態で特殊技を使用したか

        public byte braveSkillsInTurnBit0;   // フラグ有り：降れば亡き者に
        public byte braveSkillsInTurnBit1;   // フラグ有り：枯れ木の森の住人
        public byte braveSkillsInTurnBit2;   // フラグ有り：偉大なる狩人
        public byte braveSkillsInTurnBit3;   // フラグ有り：啜れば命の味
        public byte braveSkillsInTurnBit4;   // フラグ有り：ふた切れ
        public byte braveSkillsInTurnBit5;   // フラグ有り：瞬迅ヅンド〜闘
        public byte braveSkillsInTurnBit6;   // フラグ有り：響鬼
        public byte braveSkillsInTurnBit7;   // フラグ有り：渾斬
        public byte braveSkillsInTurnBit8;   // フラグ有り：閃撃
        public byte braveSkillsInTurnBit9;   // フラグ有り：瞬迅ヅンド
        public byte braveSkillsInTurnBit10;   // フラグ有り：カエルを一刀両断
        public byte braveSkillsInTurnBit11;   // フラグ有り：ラニスタ ブレンディング
        public byte braveSkillsInTurnBit12;   // フラグ有り：カタナ・ゼロ
        public byte braveSkillsInTurnBit13;   // フラグ有り：獅吼斬
        public byte braveSkillsInTurnBit14;   // フラグ有り：神の連撃
        public int killCountInTurn;         // １行動の間に倒した敵の数
        public int killChainCount;          // 道中で倒した敵の数
        public int overkillCount;           // 道中で倒した敵の数(１ターンで２体以上)
        public int killType;                // 屠り方の種類：0:無し 1:斬撃のみ 2:棍棒のみ 3:槍弓弩投のみ 4:異なる属性のみ 5:同属性のみ　000 0001 0010 0100 1000 1111
        public int killTypeParam;           // 屠り方ビットの記録用変数(bit5がフラグ)
        public int braveChainCount;         // 勇敢状態で特殊技を使用中に敵を倒した場合にインクリメントする

        public byte isBit1;               // フラグのオン / オフ：詳細不明2
        public byte isBit2;               // フラグのオン / オフ：詳細不明

        public short[] elementAttack;        // 8byte：木火土金水雷風 属性攻撃
        public short[] elementDefense;       // 8byte：木火土金水雷風 属性防御
        public string[] fangSkillparam;      // 60byte：牙のスキルのパラメータ(牙から引っ張ってくる)
        /// <summary>
        /// The byte sizes noted here follow from Reset's lengths. Example: 3 longs are 24 bytes, 3
        /// ints are 12 and 3 bools are 3.
        /// </summary>
        public long[] fangId;                // 24byte：装備牙Id
        public int[] fangBurstCost;          // 12byte：アクティブスキルクールタイム時間
        public bool[] fangBursted;           // 3byte：牙がバーストしているか
        public int[] fangBurstPoint;         // 12byte：バーストに必要なポイント(装備時にスキル発動回数に応じて決定：着装中は変動しない)
        public int[] fangSkillCooldown;      // 12byte：スキルクールタイム中のターンカウンタ
        public long[] usedFangIds;           // この階で使用した牙の数(逆上「ふたたび」が通常起こる発動をし、ふたたび使用した牙のIdを登録。階移動時にリセット)


        /// <summary>
        /// armamentCount is kept separately from armament.Count, and Reset sets both to zero.
        /// </summary>
        public int armamentCount;         // 装備武器の数
        public List<ARMAMENT> armament;      // 装備武器

        /// <summary>
        /// ARMAMENT is a class, so a copied Player shares each entry as well as the list itself.
        /// </summary>
        public class ARMAMENT
        {
            public long Id;
            public int ArmId;
            public int Level;
            public int Hp;
            public int Attack;
            public int Defense;

            // 以下レガシー用
            public int SlotNum;
            public int Id0;
            public int Level0;
            public int Id1;
            public int Level1;
            public int Id2;
            public int Level2;
            public int Id3;
            public int Level3;
        }

        // 牙救出数カウントと称号獲得したか(未使用)
        public int countKilledEnemy;        // 牙救出数カウンタ:敵Id47討伐毎にインクリメント 200			
        public int countSwingStaff;         // 牙救出数カウンタ:杖で殴った回数 400）	
        public int countShotArrow;          // 牙救出数カウンタ:矢を撃った回数 300）
        public int countReadScrool;         // 牙救出数カウンタ:巻物を使った回数 100）	
        public int countDrinkPotion;        // 牙救出数カウンタ:酒を飲んだ回数 500）
        public int countUseSkill;           // 牙救出数カウンタ:牙を使った回数 600） 

        public int countBootedTrap;         // 牙救出数みたいなカウンタ：地雷を踏んだ回数 800	
        public int countMaxCombo;           // 牙救出数みたいなカウンタ：
        public int countMaxHitPoint;
        public int count9;                  // 牙救出数みたいなカウンタ：


        // フラグ情報
        public byte isActiveTurnBit;             // フラグ：ターン行動中
        public byte isNightEyeBit;               // フラグ：暗視
        public byte isCompulsionTurnRecoveryBit; // フラグ：強制ターン回復中
        public byte isUsedItemBit;               // フラグ：アイテムを使用中
        public byte isUsedSkillBit;              // フラグ：スキルを使用中
    }
}
