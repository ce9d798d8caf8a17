// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [EnemyApproachAI.cs]
// ============================================================================
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.AimedShots.ai
{
    /// <summary>
    ///     F-13の移動ステート AI
    /// </summary>
    internal sealed class EnemyApproachAI :
        CState<CVariableOwner, object>
    {
        /// <summary>
        ///     F-13の移動ステート AI
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new EnemyApproachAI();

        /// <summary>
        ///     F-13の移動ステート AI
        /// </summary>
        private EnemyApproachAI()
        {
        }

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CEnemy enemy = (CEnemy)entity.owner;
            // int arithmetic, so hitAreaB becomes -65,535.
            enemy.hitAreaB = ushort.MaxValue * -1;
        }

        /// <summary>
        ///     ステートを更新します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            int count = entity.counter;
            // Once the approach time has passed (FRAME_RATE * 2.5, or 150 frames at 60), decay is
            // raised to 10, values[4] and values[5] are doubled and AimedShotState is requested.
            // The rest of this frame still runs.
            if (count >= FRAME_RATE * 2 + FRAME_RATE / 2)
            {
                enemy.decay = 10.0f;
                enemy.values[4] *= 2.0f;
                enemy.values[5] *= 2.0f;
                entity.nextState = AimedShotState.instance;
            }
            Vector2 position = new Vector2(enemy.values[2],
                enemy.values[3]);
            Vector2 direction = new Vector2(enemy.values[0],
                enemy.values[1]);
            // Scale eases from 0.2 to 0.625 over the same span and is clamped there afterwards.
            float scale = CInterpolate.lerpClampInCirc(.2f, .625f, count,
                FRAME_RATE * 2 + FRAME_RATE / 2);
            float len = enemy.values[8];
            // The radius grows from 45% of values[8] to the full value, for example 90 to 200 for
            // a values[8] of 200. AimedShotState holds it at values[8], so the position matches at
            // the hand-off.
            float rad = CInterpolate.lerpClampInQuad(len * .45f, len,
                count, FRAME_RATE * 2 + FRAME_RATE / 2);
            // Alpha fades in from 0 to 255 over the approach.
            enemy.color.A = (byte)CInterpolate.lerpClampInQuad(0, 255,
                count, FRAME_RATE * 2 + FRAME_RATE / 2);
            // Velocity is the full remaining offset to the point at radius rad, so the enemy
            // follows the curve frame by frame.
            enemy.velocity = position + direction * rad
                - enemy.position;
            enemy.animationSprite.scale = new Vector2(scale);
        }

        /// <summary>
        ///     ステートを描画します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        ///     ステートの終了処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="nextState">
        ///     遷移先ステート。
        /// </param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
        }
    }
}
