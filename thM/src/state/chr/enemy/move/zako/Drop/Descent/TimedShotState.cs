/*
 * Defines enemies that drop in, slow down, fire, and then go back into descent. Four shared
 * instances pair a fire pattern (circle ring or aimed spread) with a bullet graphic. Setup gives
 * the enemy a downward velocity of 7 and resets the counter. Update shrinks that velocity and
 * fires once at counter 15 unless difficulty.en() is true. Once the enemy has nearly stopped it
 * sets CAIList.reserved. Teardown then fires again if the enemy is still alive and schedules
 * DescentState after an 80-step delay.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.Drop.Descent
{
    using System;
    using Microsoft.Xna.Framework;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.flyweight.chr.ai;
    using brarozo.thM.state.chr.enemy.move.zako.Drop.Descent;
    using brarozo.thM.state.chr.shot.anime;
    using brarozo.thM.state.utils;
    using shotState = brarozo.thM.state.chr.shot.CStateShotDefault;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class TimedShotState :
        CState<CVariableOwner, object>
    {
        /// <summary>
        /// The bullet count per difficulty is indexed by (ushort)difficulty. Each table has four
        /// entries, so only indexes 0 to 3 are covered.
        /// </summary>
        private static readonly int[] gunportsDirection = new int[] { 3, 5, 7, 16 };
        private static readonly int[] gunportsCircle = new int[] { 8, 16, 20, 32 };

        /// <summary>
        /// The instances differ only in the delegate and graphic passed to the constructor.
        /// </summary>
        public static readonly IState<CVariableOwner, object> circle =
            new TimedShotState(shotCircle, CStateStatic.orangeMicro);
        public static readonly IState<CVariableOwner, object> direction =
            new TimedShotState(shotDirection, CStateStatic.aquaMicroStar);
        public static readonly IState<CVariableOwner, object> circle2 =
            new TimedShotState(shotCircle, CStateStatic.blackMicro);
        public static readonly IState<CVariableOwner, object> direction2 =
            new TimedShotState(shotDirection, CStateStatic.blackMicroStar);

        #region 変数

        /// <summary>
        /// 弾発射デリゲート
        /// </summary>
        private readonly Action<CEnemy, IState> shot;

        /// <summary>
        /// 発射される弾につきまとう図形ステート
        /// </summary>
        private readonly IState stateGraphics;

        #endregion

        TimedShotState(Action<CEnemy, IState> shot, IState graphics)
        {
            // The fire method and graphic are fixed per instance, and every enemy using that
            // instance shares them.
            this.shot = shot;
            stateGraphics = graphics;
        }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // decay is set together with the initial velocity on each entry to this state.
            enemy.decay = 2.0f;
            enemy.velocity = Vector2.UnitY * 7;
            // The counter reset lets the counter == 15 shot happen once per entry.
            entity.resetCounter();
        }

        /// <summary>
        /// 論理演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void update(
            CVariableOwner entity,
            object privateMembers,
            GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            int counter = entity.counter;
            if (counter > 0)
            {
                // Skipping counter 0 lets the first tick keep the full speed of 7. Counting only
                // this 0.97 factor, 7 * 0.97^n falls below 0.1 after 140 steps.
                enemy.velocity *= 0.97f;
            }
            // The early shot fires exactly once per entry, and never when difficulty.en() is true.
            if (counter == 15 && CVolatileData.difficulty.en() == false)
            {
                shot(enemy, stateGraphics);
                CGame.se.play(EAudioIndex.tan02.getAsset());
            }
            // 0.01 is the squared speed, so the limit is a speed of 0.1.
            if (enemy.velocity.LengthSquared() < 0.01f)
            {
                // Setting reserved ends this state; the follow-up shot and the descent are started
                // in teardown.
                entity.nextState = CAIList.reserved;
            }
        }

        /// <summary>
        /// 描画演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void draw(
            CVariableOwner entity,
            object privateMembers,
            GameTime gameTime) { }

        /// <summary>
        /// このステートから別のステートに移行する際に呼ばれます。
        /// </summary>
        /// <remarks>
        /// teardown()呼び出し後は、必ずnextStateのsetup()が
        /// 呼ばれるとは限りません。
        /// </remarks>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="nextState">次のステート</param>
        public override void teardown(
            CVariableOwner entity,
            object privateMembers,
            IState nextState)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // A destroyed enemy gets no final volley and no descent; the next state passed in
            // stays as it was.
            if (enemy.life > 0)
            {
                shot(enemy, stateGraphics);
                CGame.se.play(EAudioIndex.tan00.getAsset());
                // The 80-step delay comes before DescentState takes over, and nextState is
                // replaced here whatever the caller requested.
                entity.delayChangeState = 80;
                entity.nextState = DescentState.instance;
            }
        }

        #endregion

        #region 弾発射

        /// <summary>
        /// 円形n-way弾を発射します。
        /// </summary>
        /// <param name="enemy">対象となる敵キャラクタ</param>
        /// <param name="graphics">発射する弾にセットする図形ステート</param>
        private static void shotCircle(CEnemy enemy, IState graphics)
        {
            // For example, an index of 1 gives 16 bullets.
            int way = gunportsCircle[(ushort)CVolatileData.difficulty];
            // count runs from way - 1 down to 0, so each bullet gets its own count in the
            // interpolation between 0 and 2π.
            for (int count = way; 0 <= --count; )
            {
                CShot shot = CShotManager.enemy.createDelayShot(
                    shotState.enemy, graphics, enemy.position);
                // All bullets get the same downward velocity of 2 and the NOOP angle converter;
                // the angle set next is the only value that differs between them.
                shot.vector2Angle = shot.convertToAngleNOOP;
                shot.velocity = Vector2.UnitY * 2f;
                shot.angle = CInterpolate.lerpClampLinear(
                    0f, (float)Math.PI * 2f, (float)count, (float)way);
            }
        }

        /// <summary>
        /// 自機狙い方向n-way弾を発射します。
        /// </summary>
        /// <param name="enemy">対象となる敵キャラクタ</param>
        /// <param name="graphics">発射する弾にセットする図形ステート</param>
        private static void shotDirection(CEnemy enemy, IState graphics)
        {
            // For example, an index of 2 gives 7 bullets.
            int way = gunportsDirection[(ushort)CVolatileData.difficulty];
            Vector2 position = enemy.position;
            Vector2 toPlayer =
                CVectorUtil.normalize(
                    CPlayer.instance.position - position,
                    Vector2.UnitY);
            // The spread uses the aim vector toward the player, the difficulty's bullet count, π/2
            // and the instance's graphic.
            CPatternShot._wideLineShot(
                position, toPlayer, 1f, 3f, (float)Math.PI / 2f, way, 3, 10, graphics);
        }

        #endregion
    }
}
