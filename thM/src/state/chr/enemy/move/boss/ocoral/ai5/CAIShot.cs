/*
 * Shot behaviour that wraps CStateShotDefault.enemy. It passes setup, draw and teardown straight
 * through and adds homing to update. While the shot has a parent, each even counter turns its
 * velocity 2 degrees (π/90) toward the parent. Once the parent is null, the shot is switched to
 * the plain default state.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai5
{
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.shot;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// AI: [o-2]子追尾
    /// </summary>
    internal sealed class CAIShot : CState<CShot, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CAIShot();

        /// <summary>基本処理</summary>
        private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

        /// <summary>正回転</summary>
        private readonly Quaternion positive = Quaternion.CreateFromAxisAngle(
            Vector3.UnitZ, MathHelper.Pi / 90);

        /// <summary>逆回転</summary>
        private readonly Quaternion negative = Quaternion.CreateFromAxisAngle(
            Vector3.UnitZ, -MathHelper.Pi / 90);

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private CAIShot()
        {
            // ｎｏｔｈｉｎｇ ｔｏ ｄｏ．
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            // The default update still runs on the call that finds the parent missing.
            adaptee.update(entity, privateMembers, gameTime);
            if (entity.parent == null)
            {
                // Switching to adaptee drops the homing from then on, and the return skips
                // steering on this call.
                entity.nextState = adaptee;
                return;
            }
            // Steering only on even counters halves the turn rate: at most 2 degrees every two
            // frames, or 1 degree per frame on average.
            if ((entity.counter & 1) == 0)
            {
                Vector2 to = CVectorUtil.normalize(
                    entity.parent.position - entity.position, Vector2.UnitX);
                // The sign of the cross value chooses the turn direction, and a zero result picks
                // the negative rotation.
                Quaternion q = CVectorUtil.cross(entity.velocity, to) > 0
                    ? positive : negative;
                // A rotation changes only the direction, so the speed the shot was given at spawn
                // is kept.
                entity.velocity = Vector2.Transform(entity.velocity, q);
            }
        }

        /// <summary>
        /// 状態実行内容の描画を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }
    }
}
