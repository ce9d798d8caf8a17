/*
 * Enemy attack that, once every 20 counter steps, fans ten delayed shots out of the enemy and
 * hands each one to CAIShot. The two instances differ only in the graphics state given to the
 * shots. Each fan picks a random direction, a destination point along it and a second point off to
 * a random side, and writes both points into every shot's values. The firing sound plays on three
 * counters of each 20-step cycle. On teardown, when the enemy has a first child, the state
 * reserves that child's first AI slot and moves the enemy back home.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.DecelerateShot
{
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.flyweight.chr.ai;
    using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai5;
    using brarozo.thM.state.chr.shot.anime;
    using Microsoft.Xna.Framework;
    using System;

    /// <summary>
    /// AI: [o-2]s
    /// </summary>
    internal sealed class OcoralShotSpawnState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 緑（反転）タイプのインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> GreenReverse
            = new OcoralShotSpawnState(CStateStatic.greenReverseCard);

        /// <summary>
        /// 橙タイプのインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> OrangeCard
            = new OcoralShotSpawnState(CStateStatic.orangeCard);

        /// <summary>グラフィック用ステート</summary>
        private readonly IState stateGraphics;

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private OcoralShotSpawnState(IState stateGraphics)
        {
            this.stateGraphics = stateGraphics;
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            const float CALL_SHOT_LENGTH_MIN = 64.0f, CALL_SHOT_LENGTH_BLUR = 96.0f;
            const float CHILD_SHOT_SPEED = 6.0f;
            int counter = entity.counter;
            int mod = counter % 20;
            if (mod == 0)
            {
                CEnemy enemy = (CEnemy)entity.owner;
                Random random = CStaticRandom.random;
                // sign picks which side of the fan direction the second point lies on: −1 when
                // nextFloat exceeds 0.5, otherwise +1.
                int sign = random.nextFloat() > 0.5f ? -1 : 1;
                Vector2 center = enemy.position;
                Vector2 target = CVectorUtil.createVector2(
                    1.0f, MathHelper.TwoPi * random.nextFloat());
                Vector2 outer = CVectorUtil.rotate(target, MathHelper.PiOver2 * sign);
                // Each point gets its own random distance of 64 plus up to 96 units (64 to 160
                // when nextFloat is in [0, 1)), measured from the enemy along the unrotated
                // direction.
                Vector2 center2 = center + (target
                    * (CALL_SHOT_LENGTH_MIN + (random.nextFloat() * CALL_SHOT_LENGTH_BLUR)));
                outer = center + (outer
                    * (CALL_SHOT_LENGTH_MIN + (random.nextFloat() * CALL_SHOT_LENGTH_BLUR)));
                // π/4 ÷ 5 is π/20, or 9 degrees between neighbouring shots.
                Quaternion rotate = Quaternion.CreateFromAxisAngle(
                    Vector3.UnitZ, MathHelper.PiOver4 / 5);
                // i runs from 9 down to 0, which gives ten shots with delay arguments from 14 down
                // to 5. The first shot, on the unrotated direction, gets the longest delay.
                for (int i = 10; (--i) >= 0; )
                {
                    CShot shot = CShotManager.enemy.createDelayShot(
                        CAIShot.instance, this.stateGraphics, center, 5 + i);
                    shot.velocity = target * CHILD_SHOT_SPEED;
                    // Every shot in one fan stores the same two points, which are computed before
                    // the loop, even though the shots' velocities differ.
                    shot.values[(int)EShotValue.destinationX] = center2.X;
                    shot.values[(int)EShotValue.destinationY] = center2.Y;
                    shot.values[(int)EShotValue.additionalX] = outer.X;
                    shot.values[(int)EShotValue.additionalY] = outer.Y;
                    // 0xff × 0x10101 equals 0xFFFFFF (16777215).
                    shot.values[(int)EShotValue.pColor] = 0xff * 0x10101;
                    // The rotation is applied after each shot is made, so the first shot keeps the
                    // original direction; nine steps of 9 degrees spread the fan over 81 degrees.
                    target = Vector2.Transform(target, rotate);
                }
            }
            // mod ≤ 10 together with counter divisible by 5 matches mod 0, 5 and 10, so the sound
            // plays three times per cycle, the first time with the fan.
            if ((mod <= 10) && ((counter % 5) == 0))
            {
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
        }

        /// <summary>
        /// 状態実行内容の描画を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Without a first child, nothing happens here and the enemy is not moved home.
            if (enemy.childs[0] != null)
            {
                enemy.childs[0].aiList[0].nextState = CAIList.reserved;
                enemy.moveSlowdown(enemy.homePosition, 50);
            }
        }
    }
}
