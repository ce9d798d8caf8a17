/*
 * Petal enemy that fires at most one aimed shot per life. patternCount stays 0 until it fires.
 * While it is 0, each update with the player more than 64 units away has a 4 in 100 chance of
 * launching a delayed shot toward the player at speed 2, turned by a small random angle. After
 * that shot patternCount is 1, and no more shots come. The aqua and blue instances differ only in
 * the shot graphics, and a petal that is killed drops an item only if it had fired.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.k00.k01
{
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.shot;
    using brarozo.thM.state.chr.shot.anime;
    using Microsoft.Xna.Framework;
    using System;

    /// <summary>
    /// AI: 花びら
    /// </summary>
    internal sealed class CAIK1 : CStateBase
    {
        /// <summary>
        /// 水色のインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> aqua
            = new CAIK1(CStateStatic.aquaPetal);

        /// <summary>
        /// 紺色のインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> blue
            = new CAIK1(CStateStatic.bluePetal);

        /// <summary>グラフィック用ステート</summary>
        private readonly IState graphicState;

        /// <summary>
        /// 花びらの初期化を行います。
        /// </summary>
        private CAIK1(IState graphicState)
        {
            this.graphicState = graphicState;
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            // maxLife and the counter reset come before base.setup, while hitAreaB is set after
            // it, so −64 is the value left when setup returns.
            entity.maxLife = 11;
            entity.resetCounter();
            entity.patternCount = 0;
            base.setup(entity, privateMembers);
            entity.hitAreaB = -64.0f;
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
        {
            if (entity.patternCount == 0)
            {
                Random random = CStaticRandom.random;
                Vector2 distance = CPlayer.instance.position - entity.position;
                // The squared compare uses 64 × 64 = 4096. Next(100) yields 0 to 99, and only 96
                // to 99 pass, which is 4% per update; the random draw happens only when the
                // distance test passes.
                if (distance.LengthSquared() > (64 * 64) && random.Next(100) > 95)
                {
                    CShot shot = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy, graphicState, entity.position);
                    // The 64-unit test guarantees distance is not zero here.
                    distance.Normalize();
                    // The angle is nextFloat scaled by 0.1, so at most 0.1 radians (about 5.7
                    // degrees) when nextFloat is in [0, 1).
                    float angle = random.nextFloat() * 0.1f;
                    Quaternion rotate
                        = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
                    shot.velocity = Vector2.Transform(distance * 2.0f, rotate);
                    CGame.se.play(EAudioIndex.tan01.getAsset());
                    ++entity.patternCount;
                }
            }
            // The base update runs every frame, whether or not a shot was fired.
            base.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CEnemy entity, object privateMembers, IState nextState)
        {
            // A petal that dies before firing leaves no item.
            if ((entity.life <= 0) && (entity.patternCount != 0))
            {
                CItemManager.instance.create(entity.position);
            }
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
