/*
 * Enemy attack that fires volleys of three shots in a line abreast. On each counter value
 * divisible by 5 it aims at the player, and when the player is more than 32 units away it spawns
 * three delayed shots that share one velocity: one at the enemy and two offset to either side. The
 * firing sound plays on those counters either way. Shot speed grows with the counter, and once the
 * counter reaches LIMIT the state requests CAIList.reserved. Teardown sets this same instance as
 * the next state, with a change delay of 100.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai
{
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.flyweight.chr.ai;
    using brarozo.thM.state.chr.shot;
    using brarozo.thM.state.chr.shot.anime;
    using Microsoft.Xna.Framework;
    using System;

    /// <summary>
    /// AI: [冥]１
    /// </summary>
    internal sealed class MeiAimedBurstState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 弾幕の終了を判定する経過フレーム。
        /// </summary>
        private const int LIMIT = 40;

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new MeiAimedBurstState();

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private MeiAimedBurstState()
        {
            // ｎｏｔｈｉｎｇ ｔｏ ｄｏ．
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Starting from zero makes the first volley fire on the first update, and it times
            // LIMIT from entry into the state.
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
            int counter = entity.counter;
            CEnemy enemy = (CEnemy)entity.owner;
            if ((counter % 5) == 0)
            {
                Random random = CStaticRandom.random;
                Vector2 difference = CPlayer.instance.position - enemy.position;
                // Comparing squared lengths avoids a square root. Within 32 units no shots are
                // made, which also keeps Normalize away from a zero-length vector.
                if (difference.LengthSquared() > (32.0f * 32.0f))
                {
                    difference.Normalize();
                    // Speed is 3 + 0.1 × counter: 3 at counter 0, 5 at counter 20 and 7 at counter
                    // 40.
                    difference *= (3.0f + (counter * 0.1f));
                    for (int i = 3; i-- > 0; )
                    {
                        Vector2 delta = Vector2.Zero;
                        if (i != 1)
                        {
                            // i runs 2, 1, 0. i = 2 gives +π/2 and i = 0 gives −π/2, while i = 1
                            // keeps delta at zero so that shot starts at the enemy. The side
                            // offsets are twice the velocity's length, for example 6 units either
                            // side at counter 0.
                            float angleSum = MathHelper.PiOver2 * i - MathHelper.PiOver2;
                            Quaternion rotation = Quaternion.CreateFromAxisAngle(
                                Vector3.UnitZ, angleSum);
                            delta = Vector2.Transform(difference * 2, rotation);
                        }
                        CShot shot = CShotManager.enemy.createDelayShot(
                            CStateShotDefault.enemy, CStateStatic.pinkDuplex,
                            enemy.position + delta);
                        // All three shots get the same velocity, so they keep their sideways
                        // spacing as they fly.
                        shot.velocity = difference;
                    }
                }
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
            // At counter 40 a volley fires and the change is requested on the same update, since
            // 40 is divisible by 5.
            if (counter >= LIMIT)
            {
                entity.nextState = CAIList.reserved;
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
            entity.delayChangeState = 100;
            entity.nextState = instance;
        }
    }
}
