/*
 * Drives ordinary enemies from data. Each preset singleton pairs a motion list from
 * MotionDefinition.ENEMY with a bullet-event list from GunPortDefinition.BULLET, both looked up by
 * string key when the class initializes. Presets reuse keys in new pairings, so one motion list
 * can carry several firing patterns and one firing pattern several motions. Each update applies
 * the motion list first, then the bullet events, which run only while the enemy's life is zero or
 * more. No data is kept per entity, so one preset serves every enemy using it.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.ex.ai
{
    using System;
    using System.Collections.Generic;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.shot;
    using brarozo.thM.state.chr.shot.anime;
    using brarozo.thM.state.utils;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// インスタンスの事前割り当てが必要な通常雑魚キャラのステートです。
    /// </summary>
    internal sealed class MarisaPatternState : CState<CVariableOwner, Object>
    {
        /// <summary>
        /// 「AI]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a01"],
                GunPortDefinition.BULLET["line_a01"]);

        /// <summary>
        /// 「AII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a02"],
                GunPortDefinition.BULLET["horizon_a01"]);

        /// <summary>
        /// 「AIII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A03 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a01"],
                GunPortDefinition.BULLET["line_a02"]);

        /// <summary>
        /// 「AIV]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A04 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a02"],
                GunPortDefinition.BULLET["line_a02"]);

        /// <summary>
        /// 「AV]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A05 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a05"],
                GunPortDefinition.BULLET["way_a05"]);

        /// <summary>
        /// 「AVI]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A06 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_a05"],
                GunPortDefinition.BULLET["way_a06"]);

        /// <summary>
        /// 「AVII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_A07 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_star"],
                GunPortDefinition.BULLET["way_a07"]);

        /// <summary>
        /// 「BI]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_B01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_b01"],
                GunPortDefinition.BULLET["circle_b01"]);

        /// <summary>
        /// 「CI]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c01"],
                GunPortDefinition.BULLET["winder_c01"]);

        /// <summary>
        /// 「CII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c02"],
                GunPortDefinition.BULLET["winder_c02"]);

        /// <summary>
        /// 「CIr]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C01R =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c02"],
                GunPortDefinition.BULLET["winder_c01"]);

        /// <summary>
        /// 「CIIr]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C02R =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c01"],
                GunPortDefinition.BULLET["winder_c02"]);

        /// <summary>
        /// 「CIII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C03 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c01"],
                GunPortDefinition.BULLET["line_c03"]);

        /// <summary>
        /// 「CIV]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_C04 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_c02"],
                GunPortDefinition.BULLET["line_c04"]);

        /// <summary>
        /// 「DI]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_D01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_d01"],
                GunPortDefinition.BULLET["winder_d01"]);

        /// <summary>
        /// 「DII]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_D02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_d02"],
                GunPortDefinition.BULLET["winder_d01"]);

        /// <summary>
        /// 「d-star]弾を射出するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_STAR01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_star"],
                GunPortDefinition.BULLET["star_01"]);

        /// <summary>
        /// 「g-star]弾を射出するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_STAR02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_star"],
                GunPortDefinition.BULLET["star_02"]);

        /// <summary>
        /// 「オラル]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_ORAL01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_oral"],
                GunPortDefinition.BULLET["oral_01"]);

        /// <summary>
        /// 「コラル]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_CORAL01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_coral"],
                GunPortDefinition.BULLET["coral_01"]);

        /// <summary>
        /// 「けご屋]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_GENYA01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_genya"],
                GunPortDefinition.BULLET["genya_01"]);

        /// <summary>
        /// 「日向]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HYUGA01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hyuga"],
                GunPortDefinition.BULLET["hyuga_01"]);

        /// <summary>
        /// 「日ノ出A」を射出するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["none"],
                GunPortDefinition.BULLET["hinode_02s_option"]);

        /// <summary>
        /// 「日ノ出]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION02A =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hinode_05s_option_a"],
                GunPortDefinition.BULLET["hinode_05s_option_a"]);

        /// <summary>
        /// 「日ノ出]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION02B =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hinode_05s_option_b"],
                GunPortDefinition.BULLET["hinode_05s_option_b"]);

        /// <summary>
        /// 「日ノ出]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION03A =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hinode_10s_option_a"],
                GunPortDefinition.BULLET["hinode_10s_option_a"]);

        /// <summary>
        /// 「日ノ出]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION03B =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hinode_10s_option_b"],
                GunPortDefinition.BULLET["hinode_10s_option_b"]);

        /// <summary>
        /// 「日ノ出]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE_OPTION03C =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hinode_10s_option_c"],
                GunPortDefinition.BULLET["hinode_10s_option_c"]);

        /// <summary>
        /// 「日ノ出M」を射出するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HINODE01 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["none"],
                GunPortDefinition.BULLET["hinode_06s_mirror"]);

        /// <summary>
        /// 「オラル]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_ORAL02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_oral"],
                GunPortDefinition.BULLET["oral_02"]);

        /// <summary>
        /// 「コラル]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_CORAL02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_coral"],
                GunPortDefinition.BULLET["coral_02"]);

        /// <summary>
        /// 「けご屋]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_GENYA02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_genya"],
                GunPortDefinition.BULLET["genya_02"]);

        /// <summary>
        /// 「日向]で移動するキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> AI_HYUGA02 =
            new MarisaPatternState(
                MotionDefinition.ENEMY["ai_hyuga"],
                GunPortDefinition.BULLET["hyuga_02"]);

        /// <summary>
        /// 移動情報のリスト
        /// </summary>
        private readonly List<EnemyMotionData> motionGroup;

        /// <summary>
        /// 射出情報のリスト
        /// </summary>
        private readonly List<GunPortBulletEvent> bulletGroup;

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="motionGroup">移動情報のリスト</param>
        /// <param name="bulletGroup">射出情報のリスト</param>
        private MarisaPatternState(List<EnemyMotionData> motionGroup, List<GunPortBulletEvent> bulletGroup)
        {
            // The constructor stores both list references as given, without copying. Any later
            // change to one of these lists is seen by every enemy running this preset. Presets
            // built from the same key share one list whenever the lookup returns the same object.
            this.motionGroup = motionGroup;
            this.bulletGroup = bulletGroup;
            return;
        }

        /// <summary>
        /// シーン開始時に呼び出されます。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CVariableOwner entity, Object privateMembers)
        {
            // Resetting the counter on entry gives each enemy its own starting point, because the
            // shared instance holds no timing of its own.
            entity.resetCounter();
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて更新処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void update(CVariableOwner entity, Object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Motion runs on every update, before the life check and whatever the life value, so
            // an enemy whose life has fallen below zero still follows its motion list. The helper
            // gets the entity and the preset's list, and this state adds no movement of its own.
            MotionStateUtils.updateEnemyMotion(entity, motionGroup);
            // The explicit cast throws InvalidCastException if the owner is not a CEnemy.
            var enemy = (CEnemy)entity.owner;
            // The test is >= 0, so firing continues at exactly zero life and stops only once life
            // is negative.
            if (enemy.life >= 0)
            {
                // Bullet events are raised for the enemy itself, after this update's motion step
                // has already run.
                GunPortUtils.occurGunPortBulletEvent(enemy, bulletGroup);
            }
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて描画処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void draw(CVariableOwner entity, Object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
        {
            // なにもしない。
        }

        /// <summary>
        /// シーン終了時に呼び出されます。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(CVariableOwner entity, Object privateMembers, IState nextState)
        {
            // Nothing was stored when the state began, so there is nothing to release on exit, and
            // the counter is left as it is.
            return;
        }


    }
}
