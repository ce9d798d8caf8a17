/*
 * Plays a timed explosion sequence for a boss and then switches to one of two shock attacks. setup
 * resets the counter, and update acts only at exact counter values. It plays a sound at EXPIRES
 * (60), plays a second sound and creates a large explosion at the boss position at 120, and
 * changes state at 180. If the previous state was CircleShockState the next is RandomShockState;
 * otherwise it is CircleShockState.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
    using System;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.gizmo;
    using brarozo.thM.state.chr.shot;
    using brarozo.thM.state.chr.shot.anime;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// 大蛇戦の爆発演出のステートです。
    /// </summary>
    internal sealed class OrochiExplodeCycleState : CState<CVariableOwner, Object>
    {
        /// <summary>
        /// ステート実行時間タイマー
        /// </summary>
        private const int EXPIRES = 60;

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private OrochiExplodeCycleState()
        {
            // なにもしない。
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CVariableOwner entity, Object privateMembers)
        {
            entity.resetCounter();
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて更新処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void update(CVariableOwner entity, Object privateMembers, GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Cases match exact counter values, so each step fires only on the update where the
            // counter equals it. Values between the cases do nothing.
            switch (entity.counter)
            {
                case EXPIRES:
                    CGame.se.play(EAudioIndex.power0.getAsset());
                    break;
                case EXPIRES * 2:
                    CGame.se.play(EAudioIndex.kira00.getAsset());
                    CGizmoManager.instance.create(CStateExplode.large, enemy.position);
                    break;
                case EXPIRES * 3:
                    // Only CircleShockState leads to RandomShockState. RandomShockState and any
                    // other previous state lead to CircleShockState, so passing through here
                    // between the two makes them alternate.
                    entity.nextState = entity.previousState == CAIShockRain.CircleShockState ? CAIShockRain.RandomShockState : CAIShockRain.CircleShockState;
                    break;
            }
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて描画処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void draw(CVariableOwner entity, Object privateMembers, GameTime gameTime)
        {
            // なにもしない。
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(CVariableOwner entity, Object privateMembers, IState nextState)
        {
            // No entity data is kept, so exit does nothing.
            return;
        }

        /// <summary>
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> instance =
            new OrochiExplodeCycleState();
    }
}
