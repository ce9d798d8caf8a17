/*
 * Sends a boss back to its home position and waits for the move before handing over to
 * CoralShotState. setup resets the counter and starts a slowed move to homePosition, passing
 * EXPIRES, which works out to 60. update switches state once the counter reaches that same 60.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
    using System;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.entity.game.flyweight.chr;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// 定位置へ戻るまで待機するステートです。
    /// </summary>
    internal sealed class CoralHomeWaitState : CState<CVariableOwner, Object>
    {
        /// <summary>
        /// ステート実行時間タイマー
        /// </summary>
        private const int EXPIRES = 150 - 90;

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CVariableOwner entity, Object privateMembers)
        {
            entity.resetCounter();
            CEnemy enemy = (CEnemy)entity.owner;
            // The same EXPIRES value drives this move call and the wait in update, so change both
            // together.
            enemy.moveSlowdown(enemy.homePosition, EXPIRES);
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
            // The null test leaves alone any next state already set by other code, so this
            // fallback never overrides it. Using >= rather than == makes the switch happen on a
            // later update if nextState was still set when the counter reached 60.
            if (entity.counter >= EXPIRES && entity.nextState == null)
            {
                entity.nextState = CoralShotState.instance;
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
            // Nothing is held per entity, so nothing is undone on exit.
            return;
        }

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private CoralHomeWaitState()
        {
            // なにもしない。
        }

        /// <summary>
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> instance =
            new CoralHomeWaitState();
    }
}
