/*
 * Wraps the shared CStateLaser state so a laser stays attached to its parent character for a short
 * time. Every call is passed through to adaptee, and update then overrides the laser velocity. For
 * the first EXPIRES counter values, the velocity is the gap between parent and laser, which pulls
 * the laser onto the parent's position each update. When time runs out or the parent is gone, the
 * laser takes scaleDelta as its velocity, scaleDelta is cleared, and control passes to the plain
 * adaptee state.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern2
{
    using System;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.laser;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// ボスキャラ用ステート群(AI2(EX))レーザー用
    /// </summary>
    internal sealed class CAILaser : CState<CLaser, Object>
    {
        /// <summary>
        /// ステート実行時間タイマー
        /// </summary>
        private const int EXPIRES = 15;

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private CAILaser()
        {
            // なにもしない。
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CLaser entity, Object privateMembers)
        {
            this.adaptee.setup(entity, privateMembers);
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて更新処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void update(CLaser entity, Object privateMembers, GameTime gameTime)
        {
            // The adaptee runs first, so the velocity written below is the one that holds for this
            // update.
            this.adaptee.update(entity, privateMembers, gameTime);
            int counter = entity.counter;
            CCharacter parent = entity.parent;
            // A null parent ends tracking at once. Otherwise release happens when the counter
            // reaches 15.
            if (counter >= EXPIRES || parent == null)
            {
                // scaleDelta is reused as the release velocity and then zeroed before the handover
                // to adaptee.
                entity.velocity = entity.scaleDelta;
                entity.scaleDelta = Vector2.Zero;
                entity.nextState = this.adaptee;
            }
            else
            {
                // Setting the velocity to the full gap each update makes the laser land on where
                // the parent is now.
                entity.velocity = parent.position - entity.position;
            }
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて描画処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void draw(CLaser entity, Object privateMembers, GameTime gameTime)
        {
            this.adaptee.draw(entity, privateMembers, gameTime);
            return;
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(CLaser entity, Object privateMembers, IState nextState)
        {
            this.adaptee.teardown(entity, privateMembers, nextState);
            return;
        }

        /// <summary>
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CLaser, Object> instance = new CAILaser();

        /// <summary>
        /// 実際のステートインスタンス
        /// </summary>
        private readonly IState<CLaser, Object> adaptee = CStateLaser.instance;
    }
}
