/*
 * Drives this set of common enemies from one table. Each entry in a string-keyed dictionary gives
 * an enemy's life values, the movement AI to hand over to, the gun ports fired on hit and on
 * death, how often hits react, the items dropped, and the isTolerantBomb flag. Each public static
 * field wraps one entry in its own CAIEX. The instances are shared, so progress for each enemy
 * lives on the CEnemy (life, counter, aiList), and the state holds only its copy of the table row.
 * setup copies the row onto the enemy and hands control to the movement AI in slot 0; the hit and
 * death hooks fire gun ports and spawn items through GunPortUtils and the shared CItemManager, and
 * createItem scatters the death drops. The table and the instances are built during the type's
 * static initialization, so a duplicate key in the table, or a missing key in any dictionary
 * lookup, fails there rather than when an enemy spawns.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.zako.ex.ai;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace brarozo.thM.state.chr.enemy.move.zako.ex
{

    /// <summary>
    /// 通常敵のAIです。
    /// </summary>
    internal sealed class CAIEX : CStateBase
    {

        /// <summary>
        /// 体力・ＡＩ・出現弾幕
        /// </summary>
        private struct EnemyData
        {
            /// <summary>
            /// 最大ライフ
            /// </summary>
            public int maxLife;
            /// <summary>
            /// ライフ減衰値
            /// </summary>
            public int decay;
            /// <summary>
            /// ＡＩ
            /// </summary>
            public IState ai;
            /// <summary>
            /// ダメージを受けた際の銃口
            /// </summary>
            public GunPortData hitGunPort;
            /// <summary>
            /// 死亡時の銃口
            /// </summary>
            public GunPortData deadGunPort;
            /// <summary>
            /// ダメージを受けた場合に実施する周期
            /// </summary>
            public int hitCounterFrequency;
            /// <summary>
            /// 死亡時に出現するアイテム(メインアイテム)
            /// </summary>
            public IState deadMainItem;
            /// <summary>
            /// 死亡時に出現するアイテム(メインアイテム以外)の数
            /// </summary>
            public int deadSubItemNum;
            /// <summary>
            /// ダメージを受けた際に出現するアイテムの数
            /// </summary>
            public int hitItemNum;
            /// <summary>
            /// 死亡後にキャラクタ同士の接触を加味すべきか(当たり判定つきかどうか)
            /// </summary>
            public bool isTolerantBomb;
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="maxLife">最大ライフ</param>
            /// <param name="decay">ライフ減衰</param>
            /// <param name="ai">最初のＡＩ</param>
            /// <param name="hitGunPort">ダメージを受けた際の銃口</param>
            /// <param name="deadGunPort">死亡時の銃口</param>
            /// <param name="hitCounterFrequency">ダメージを受けた場合に実施する周期</param>
            /// <param name="deadMainItem">死亡時に出現するアイテム(メインアイテム)</param>
            /// <param name="deadSubItemNum">死亡時に出現するアイテム(メインアイテム以外)の数</param>
            /// <param name="hitItemNum">ダメージを受けた際に出現するアイテムの数</param>
            /// <param name="isTolerantBomb">死亡後にキャラクタ同士の接触を加味すべきか(当たり判定つきかどうか)</param>
            public EnemyData(
                int maxLife, int decay, IState ai, GunPortData hitGunPort, GunPortData deadGunPort,
                int hitCounterFrequency, IState deadMainItem, int deadSubItemNum, int hitItemNum,
                bool isTolerantBomb)
            {
                // Every field is copied from its argument without checks. Each table entry gives
                // hitCounterFrequency a value of at least 1, which onHit relies on because it uses
                // that field as a modulo and division divisor. deadSubItemNum ranges from 0 to 256
                // across the entries.
                this.maxLife = maxLife;
                this.decay = decay;
                this.ai = ai;
                this.hitGunPort = hitGunPort;
                this.deadGunPort = deadGunPort;
                this.hitCounterFrequency = hitCounterFrequency;
                this.deadMainItem = deadMainItem;
                this.deadSubItemNum = deadSubItemNum;
                this.hitItemNum = hitItemNum;
                this.isTolerantBomb = isTolerantBomb;
            }
        }

        /// <summary>
        /// 全ての敵のステータス一覧
        /// </summary>
        private static readonly Dictionary<string, EnemyData> ENEMY_DATA_MAP =
            new Dictionary<string,EnemyData>()
            {
                {
                    "fairy_a_01",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A01,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_02",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A02,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_03",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A03,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_04",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A04,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_05",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A05,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_06",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A06,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_a_07",
                    new EnemyData(
                        24, 1, MarisaPatternState.AI_A07,
                        GunPortDefinition.GUNPORT["hit_a01"],
                        GunPortDefinition.GUNPORT["dead_a01"],
                        1, CStateItemPower.big, 3, 3, false
                    )
                },
                {
                    "fairy_b_01",
                    new EnemyData(
                        180, 1, MarisaPatternState.AI_B01,
                        GunPortDefinition.GUNPORT["hit_b01"],
                        GunPortDefinition.GUNPORT["dead_b01"],
                        6, CStateItemPower.big, 32, 5, false
                    )
                },
                {
                    "fairy_c_01",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C01,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_c_02",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C02,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_c_01r",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C01R,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_c_02r",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C02R,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_c_03",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C03,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_c_04",
                    new EnemyData(
                        600, 1, MarisaPatternState.AI_C04,
                        GunPortDefinition.GUNPORT["hit_c01"],
                        GunPortDefinition.GUNPORT["dead_c01"],
                        8, CStateItemPower.big, 96, 8, false
                    )
                },
                {
                    "fairy_d_01",
                    new EnemyData(
                        2400, 1, MarisaPatternState.AI_D01,
                        GunPortDefinition.GUNPORT["hit_d01"],
                        GunPortDefinition.GUNPORT["dead_d01"],
                        6, CStateItemPower.big, 128, 8, false
                    )
                },
                {
                    "fairy_d_02",
                    new EnemyData(
                        2400, 1, MarisaPatternState.AI_D02,
                        GunPortDefinition.GUNPORT["hit_d01"],
                        GunPortDefinition.GUNPORT["dead_d01"],
                        6, CStateItemPower.big, 128, 8, false
                    )
                },
                // 星１
                {
                    "fairy_star_01",
                    new EnemyData(
                        3200, 1, MarisaPatternState.AI_STAR01,
                        GunPortDefinition.GUNPORT["hit_star01"],
                        GunPortDefinition.GUNPORT["dead_star01"],
                        30, CStateItemBomb.instance, 256, 8, false
                    )
                },
                // 星２
                {
                    "fairy_star_02",
                    new EnemyData(
                        3200, 1, MarisaPatternState.AI_STAR02,
                        GunPortDefinition.GUNPORT["hit_star01"],
                        GunPortDefinition.GUNPORT["dead_star01"],
                        30, CStateItemExtend.instance, 256, 8, false
                    )
                },
                // オラル１
                {
                    "oral_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_ORAL01,
                        GunPortDefinition.GUNPORT["hit_oral01"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 128, 3, true
                    )
                },
                // コラル１
                {
                    "coral_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_CORAL01,
                        GunPortDefinition.GUNPORT["hit_coral01"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 128, 3, true
                    )
                },
                // 源也１
                {
                    "genya_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_GENYA01,
                        GunPortDefinition.GUNPORT["none"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemBomb.instance, 256, 3, true
                    )
                },
                // 陽雅１
                {
                    "hyuga_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_HYUGA01,
                        GunPortDefinition.GUNPORT["none"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 256, 3, true
                    )
                },
                // ヒノデオプション１
                {
                    "hinode_option_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_HINODE_OPTION01,
                        GunPortDefinition.GUNPORT["hinode_02s_option_hit"],
                        GunPortDefinition.GUNPORT["none"],
                        3, CStateItemPower.big, 0, 0, true
                    )
                },
                // ヒノデオプション２α
                {
                    "hinode_option_02a",
                    new EnemyData(
                        240, 0, MarisaPatternState.AI_HINODE_OPTION02A,
                        GunPortDefinition.GUNPORT["hinode_05s_option_hit"],
                        GunPortDefinition.GUNPORT["hinode_05s_option_dead"],
                        4, CStateItemPower.big, 8, 1, false
                    )
                },
                // ヒノデオプション２β
                {
                    "hinode_option_02b",
                    new EnemyData(
                        240, 0, MarisaPatternState.AI_HINODE_OPTION02B,
                        GunPortDefinition.GUNPORT["hinode_05s_option_hit"],
                        GunPortDefinition.GUNPORT["hinode_05s_option_dead"],
                        4, CStateItemPower.big, 8, 1, false
                    )
                },
                // ヒノデオプション３α
                {
                    "hinode_option_03a",
                    new EnemyData(
                        600, 0, MarisaPatternState.AI_HINODE_OPTION03A,
                        GunPortDefinition.GUNPORT["hinode_10s_option_hit"],
                        GunPortDefinition.GUNPORT["hinode_10s_option_dead"],
                        6, CStateItemPower.big, 8, 1, true
                    )
                },
                // ヒノデオプション３β
                {
                    "hinode_option_03b",
                    new EnemyData(
                        3200, 0, MarisaPatternState.AI_HINODE_OPTION03B,
                        GunPortDefinition.GUNPORT["hinode_10s_option_hit"],
                        GunPortDefinition.GUNPORT["hinode_10s_option_dead"],
                        6, CStateItemPower.big, 8, 1, true
                    )
                },
                // ヒノデオプション３γ
                {
                    "hinode_option_03c",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_HINODE_OPTION03C,
                        GunPortDefinition.GUNPORT["hinode_10s_option_hit"],
                        GunPortDefinition.GUNPORT["hinode_10s_option_dead"],
                        6, CStateItemPower.big, 8, 1, true
                    )
                },
                // ヒノデ
                {
                    "hinode_01",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_HINODE01,
                        GunPortDefinition.GUNPORT["hinode_06s_hit"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 256, 4, true
                    )
                },
                // オラル２
                {
                    "oral_02",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_ORAL02,
                        GunPortDefinition.GUNPORT["hit_oral01"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 128, 3, true
                    )
                },
                // コラル２
                {
                    "coral_02",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_CORAL02,
                        GunPortDefinition.GUNPORT["hit_coral01"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 128, 3, true
                    )
                },
                // 源也２
                {
                    "genya_02",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_GENYA02,
                        GunPortDefinition.GUNPORT["none"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemBomb.instance, 256, 3, true
                    )
                },
                // 陽雅２
                {
                    "hyuga_02",
                    new EnemyData(
                        320000, 0, MarisaPatternState.AI_HYUGA02,
                        GunPortDefinition.GUNPORT["none"],
                        GunPortDefinition.GUNPORT["none"],
                        8, CStateItemPower.big, 256, 3, true
                    )
                }
            };

        /// <summary>
        /// 雑魚敵The外伝Ａ-１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A01 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_01"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A02 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_02"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-３種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A03 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_03"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-４種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A04 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_04"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-５種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A05 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_05"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-６種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A06 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_06"]);
        /// <summary>
        /// 雑魚敵The外伝Ａ-７種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_A07 =
            new CAIEX(ENEMY_DATA_MAP["fairy_a_07"]);
        /// <summary>
        /// 雑魚敵The外伝Ｂ-１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_B01 =
            new CAIEX(ENEMY_DATA_MAP["fairy_b_01"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C01 =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_01"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C02 =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_02"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-１Ｒ種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C01R =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_01r"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-２Ｒ種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C02R =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_02r"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-３種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C03 =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_03"]);
        /// <summary>
        /// 雑魚敵The外伝Ｃ-４種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_C04 =
            new CAIEX(ENEMY_DATA_MAP["fairy_c_04"]);
        /// <summary>
        /// 雑魚敵The外伝Ｄ-１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_D01 =
            new CAIEX(ENEMY_DATA_MAP["fairy_d_01"]);
        /// <summary>
        /// 雑魚敵The外伝Ｄ-２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_D02 =
            new CAIEX(ENEMY_DATA_MAP["fairy_d_02"]);
        /// <summary>
        /// 雑魚敵The外伝スター１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_STAR01 =
            new CAIEX(ENEMY_DATA_MAP["fairy_star_01"]);
        /// <summary>
        /// 雑魚敵The外伝スター２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_FAIRY_STAR02 =
            new CAIEX(ENEMY_DATA_MAP["fairy_star_02"]);
        /// <summary>
        /// 雑魚敵The外伝オラル１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_ORAL01 =
            new CAIEX(ENEMY_DATA_MAP["oral_01"]);
        /// <summary>
        /// 雑魚敵The外伝コラル１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_CORAL01 =
            new CAIEX(ENEMY_DATA_MAP["coral_01"]);
        /// <summary>
        /// 雑魚敵The外伝源也１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_GENYA01 =
            new CAIEX(ENEMY_DATA_MAP["genya_01"]);
        /// <summary>
        /// 雑魚敵The外伝陽雅１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HYUGA01 =
            new CAIEX(ENEMY_DATA_MAP["hyuga_01"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション１種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION01 =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_01"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション２α種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION02A =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_02a"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション２β種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION02B =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_02b"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション３α種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION03A =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_03a"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション３β種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION03B =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_03b"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデオプション３γ種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE_OPTION03C =
            new CAIEX(ENEMY_DATA_MAP["hinode_option_03c"]);
        /// <summary>
        /// 雑魚敵The外伝ヒノデ種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HINODE01 =
            new CAIEX(ENEMY_DATA_MAP["hinode_01"]);
        /// <summary>
        /// 雑魚敵The外伝オラル２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_ORAL02 =
            new CAIEX(ENEMY_DATA_MAP["oral_02"]);
        /// <summary>
        /// 雑魚敵The外伝コラル２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_CORAL02 =
            new CAIEX(ENEMY_DATA_MAP["coral_02"]);
        /// <summary>
        /// 雑魚敵The外伝源也２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_GENYA02 =
            new CAIEX(ENEMY_DATA_MAP["genya_02"]);
        /// <summary>
        /// 雑魚敵The外伝陽雅２種別 第1インスタンス
        /// </summary>
        public static readonly IState<CEnemy, object> EX_HYUGA02 =
            new CAIEX(ENEMY_DATA_MAP["hyuga_02"]);

        /// <summary>
        /// 敵情報
        /// </summary>
        private EnemyData enemyData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="enemyData">敵データ</param>
        private CAIEX(EnemyData enemyData)
        {
            // Called only from the static field initializers, which run in textual order after
            // ENEMY_DATA_MAP, so the table already exists when each row is looked up. The struct
            // row is copied by value into this field, so each instance holds its own copy.
            this.enemyData = enemyData;
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            // Life values are written onto the enemy before the base setup runs. maxLife spans 24
            // for the A fairies up to 320000 for the entries with isTolerantBomb set.
            entity.maxLife = enemyData.maxLife;
            // decay is 1 for every fairy entry and 0 for all the others in the table.
            entity.decay = enemyData.decay;

            // 適切なＡＩへ移管
            entity.aiList.Count = 1;
            // Setting Count to 1 leaves a single AI slot, index 0, which receives the table's AI
            // as its next state. This is how control passes from this state to the movement
            // pattern.
            entity.aiList[0].nextState = enemyData.ai;

            // The base setup runs between the two groups of assignments. Because isTolerantBomb is
            // written after it, the table's value wins over anything the base setup assigns to
            // that flag.
            base.setup(entity, privateMembers);

            // 死亡後にキャラクタ同士の当たり判定
            entity.isTolerantBomb = enemyData.isTolerantBomb;
        }

        /// <summary>
        /// 死亡時の処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        protected override void onDead(CEnemy entity, object privateMembers)
        {
            // 親がいないか、親が生きている場合のみ銃口出現
            if (null == entity.parent || 0 < entity.parent.life)
            {
                // 死亡弾幕
                GunPortUtils.shotGunPort(entity, 1, enemyData.deadGunPort);
            }

            // 撃破された場合のみアイテム出現
            if (0 >= entity.life)
            {
                // Reached only when life is zero or below. If onDead runs while life is still
                // above zero, the death gun port can still fire (when the parent check allows it),
                // but nothing is dropped.
                Vector2 pos = entity.position;
                // The spread factor is the fourth root of the sub item count, so larger drops
                // cover a wider area without growing in proportion. For example, 3 items give
                // about 1.32, 96 give about 3.13 and 256 give exactly 4. A count of 0 gives 0 and
                // no scattered items.
                float rate = (float)Math.Sqrt(Math.Sqrt(enemyData.deadSubItemNum));
                // The scattered items are placed around pos by createItem, using the spread factor
                // just computed.
                createItem(pos, enemyData.deadSubItemNum, rate);
                // The main item is created at the exact enemy position whatever the sub item count
                // is, so hinode_option_01, with 0 sub items, still drops its big power item.
                CItemManager.instance.create(
                    enemyData.deadMainItem, pos);
            }
        }

        /// <summary>
        /// 撃たれた時の処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        protected override void onHit(CEnemy entity, object privateMembers)
        {
            // 体力残っている場合のみ
            if (0 < entity.life && 0 == entity.counter % enemyData.hitCounterFrequency)
            {
                // Runs only while life remains and entity.counter is a multiple of
                // hitCounterFrequency. The second argument is counter divided by that frequency:
                // with a frequency of 8, a counter of 48 fires with 6, while 50 does nothing. The
                // death shot passes a fixed 1 instead.
                GunPortUtils.shotGunPort(
                    entity, entity.counter / enemyData.hitCounterFrequency,
                    enemyData.hitGunPort);
                // Each time the condition holds, hitItemNum items are created at the enemy
                // position, for example 3 for the A fairies and 8 for the C and D fairies.
                CItemManager.instance.create(entity.position, enemyData.hitItemNum);
            }
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        /// <param name="nextState">次ステート</param>
        /// <remarks>処理はこのフレーム内で即座に行なっても構いません。</remarks>
        public sealed override void teardown(
            CEnemy entity, object privateMembers, IState nextState)
        {
            // Adds nothing to the base teardown; the sealed modifier stops any further override.
            base.teardown(entity, privateMembers, nextState);
        }

        /// <summary>
        /// アイテムを作成します。
        /// </summary>
        /// <param name="posBase">発生位置</param>
        /// <param name="count">数</param>
        /// <param name="sizeRate">拡散割合</param>
        public void createItem(Vector2 posBase, int count, float sizeRate)
        {
            // Uses the shared static generator, so every draw here advances the same sequence as
            // the other users of CStaticRandom.
            Random random = CStaticRandom.random;
            // The pre-decrement loop runs exactly count times, from count minus 1 down to 0; a
            // count of 0 or less creates nothing.
            int i = count;
            while (0 <= --i)
            {
                // NextDouble returns a value in [0, 1), so scaling by 2π as a float gives a
                // uniform angle over a full turn.
                float angle = (float)random.NextDouble() * 6.2831855f;
                // Builds a rotation about the Z axis, which turns a 2D vector within the screen
                // plane.
                Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
                // The distance is an integer from 2 to 23 (Next excludes its upper bound) times
                // sizeRate, applied along +Y and then rotated. With sizeRate 4 for 256 items,
                // items land between 8 and 92 units from the centre; with about 1.32 for 3 items,
                // they land between about 2.6 and 30.3.
                Vector2 pos = posBase + Vector2.Transform(
                    Vector2.UnitY * (float)random.Next(2, 24) * sizeRate, rotation);
                // The count-free overload is used, so the kind of each scattered item is left to
                // the item manager.
                CItemManager.instance.create(pos);
            }
        }

    }

}
