// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CAIF7.cs]
// ============================================================================
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.Stage00.Stage7.Ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f7
{
    /// <summary>
    ///     F-7衝突分身AIステートです。
    /// </summary>
    internal sealed class CAIF7 :
        CStateBase
    {
        /// <summary>
        ///     F-7衝突分身AIステート。
        /// </summary>
        public static readonly IState<CEnemy, object> Slow = new CAIF7(8.0f, 500);

        /// <summary>
        ///     F-7衝突分身AIステート。
        /// </summary>
        public static readonly IState<CEnemy, object> Medium = new CAIF7(10.0f, 800);

        /// <summary>
        ///     F-7衝突分身AIステート。
        /// </summary>
        public static readonly IState<CEnemy, object> Fast = new CAIF7(12.0f, 700);

        /// <summary>
        ///     水平速度。
        /// </summary>
        private readonly float vx;

        /// <summary>
        ///     最大体力。
        /// </summary>
        private readonly int maxLife;

        /// <summary>
        ///     F-7衝突分身AIステートです。
        /// </summary>
        /// <param name="vx">
        ///     水平速度。
        /// </param>
        /// <param name="maxLife">
        ///     最大体力。
        /// </param>
        private CAIF7(float vx, int maxLife)
        {
            // Each shared instance differs only in these two values: Slow uses 8 and 500, Medium
            // 10 and 800, and Fast 12 and 700, so Fast moves quickest yet has less maximum life
            // than Medium.
            this.vx = vx;
            this.maxLife = maxLife;
        }

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            float difficulty = (float)CVolatileData.difficulty;
            entity.maxLife = maxLife;
            // Cuts the AI list down to a single slot and queues ShadowAI as that slot's next
            // state, replacing whatever AI the enemy had before.
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = ShadowAI.instance;
            Vector2 position = entity.position;
            // Horizontal speed points toward the frame's centre line: an enemy spawned left of
            // centre moves right, and one at or right of centre moves left. For example, Medium
            // spawned at an X left of centre gets a velocity of (10, 1.5).
            entity.velocity = new Vector2(
                vx * ((position.X < CFrame.instance.centerV2.X) ? 1.0f : -1.0f),
                1.5f);
            // Runs twice, i = 1 then i = 0, so the right shadow is created first and the left
            // second, both at the enemy's spawn position.
            for (int i = 2; --i >= 0; )
            {
                CShadow shadow = (CShadow)CEnemyManager.shadow.create(
                    i == 0 ? CAIShadow.left : CAIShadow.right,
                    CStateStatic.shadowBall, position);
                // A negative hitAreaB means CAIBase's contact check never counts a touch with the
                // shadow as a hit, and parent links each shadow to this enemy.
                shadow.overAndKill = false;
                shadow.hitAreaB = -1.0f;
                shadow.variable = true;
                shadow.parent = entity;
                shadow.life = 65535;
                shadow.linkDamageDecay = 0.7f;
            }
            CGame.se.play(EAudioIndex.shadow.getAsset());
            // Base setup runs only after the velocity, shadows and sound are in place.
            base.setup(entity, privateMembers);
        }

        /// <summary>
        ///     ステートの終了処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="nextState">
        ///     遷移先ステート。
        /// </param>
        public override void teardown(CEnemy entity, object privateMembers,
            IState nextState)
        {
            // An item drop happens only when the enemy leaves this state with no life left, not
            // when it leaves for any other reason; base teardown runs in both cases.
            if (entity.life <= 0)
            {
                Vector2 position = entity.position;
                CItemManager.instance.create(position, 2);
            }
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
