/*
 * Runs one timed ring attack for a boss enemy. While the entity counter climbs to LIMIT, update
 * fires rings of twelve red and yellow shots at an interval set by difficulty, and the rings speed
 * up and turn further as the counter rises. Once the counter reaches LIMIT, update queues
 * CAIList.reserved. teardown then sets SpiralVolley.patternA as the next state with a delay of 60
 * and increments patternCount. update reads the parity of patternCount, so the next run of this
 * attack spins the other way. The class is a singleton and keeps no data per entity.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
    using System;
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

    /// <summary>
    /// AI3魔理沙戦のステートです。
    /// </summary>
    internal sealed class MarisaRingShotState : CState<CVariableOwner, Object>
    {

        /// <summary>
        /// ステート実行時間
        /// </summary>
        private const int LIMIT = 120;

        /// <summary>
        /// 射出間隔
        /// </summary>
        private readonly int[] shotInterval = new int[] { 20, 10, 8, 5 };

        /// <summary>
        /// 射出パターン
        /// </summary>
        private readonly IState[] shotType =
            new IState[] { CStateStatic.redBall, CStateStatic.yellowDuplex };

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private MarisaRingShotState()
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
            var enemy = (CEnemy)entity.owner;
            // Starting the counter at zero makes the first volley fire on the first update,
            // because 0 modulo any interval is 0.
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
            int count = entity.counter;
            var enemy = (CEnemy)entity.owner;
            // The difficulty value indexes the four-entry shotInterval table, so it must be in
            // 0..3. At interval 20, volleys fire at counts 0, 20, ..., 120. That is seven volleys,
            // because this check runs before the LIMIT test.
            if (count % this.shotInterval[(ushort)CVolatileData.difficulty] == 0)
            {
                // The ring offset grows by 0.25 radians per count. An even patternCount turns it
                // one way and an odd one the other, so count 40 gives +10 or -10.
                float angle = count * 0.25f * ((enemy.patternCount & 1) == 0 ? 1 : -1);
                // Speed goes from 1.5 at count 0 to 2.5 at LIMIT, which gives about 2.0 at count
                // 60.
                Vector2 speed =
                    Vector2.UnitY * CInterpolate.lerpClampLinear(1.5f, 2.5f, count, LIMIT);
                for (int i = 12; --i >= 0; )
                {
                    var shot = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy,
                        this.shotType[i & 1],
                        enemy.position);
                    shot.vector2Angle = shot.convertToAngleNOOP;
                    shot.velocity = speed;
                    // Adding i/12 of a full turn to the shared offset spaces the twelve shots 30
                    // degrees apart. All twelve shots share one velocity vector, so only this
                    // angle tells them apart. Odd and even i pick the two shot types in turn.
                    shot.angle =
                        CInterpolate.lerpClampLinear(0.0f, MathHelper.TwoPi, i, 12) + angle;
                }
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
            if (count >= LIMIT)
            {
                entity.nextState = CAIList.reserved;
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
            var enemy = (CEnemy)entity.owner;
            entity.nextState = SpiralVolley.patternA;
            entity.delayChangeState = 60;
            // Changing the parity here is what reverses the ring spin in the next run of update.
            enemy.patternCount++;
            return;
        }

        /// <summary>
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> instance =
            new MarisaRingShotState();
    }
}
