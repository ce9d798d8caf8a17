/*
 * Defines a small enemy that fires single aimed bullets, in two variants that differ only in
 * bullet graphic. Setup sets maximum life, resets the counter and patternCount, and runs the base
 * setup before changing hitAreaB. Each update may fire one bullet toward the player, with a little
 * random spread, before the base update runs. On teardown the enemy drops an item only when it has
 * lost all its life and patternCount is not 0.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.k00.k04
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.manager;
    using brarozo.thM.state.chr.shot.anime;
    using shotState = brarozo.thM.state.chr.shot.CStateShotDefault;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class CAIK4 : CStateBase
    {
        public static readonly IState<CEnemy, object> aqua =
            new CAIK4(CStateStatic.aquaPetal);
        public static readonly IState<CEnemy, object> blue =
            new CAIK4(CStateStatic.bluePetal);

        #region 変数

        /// <summary>
        /// 発射される弾についてくるグラフィック
        /// </summary>
        private readonly IState graphicState;

        #endregion

        CAIK4(IState graphicState)
        {
            // The graphic is fixed per instance and shared by every enemy using it.
            this.graphicState = graphicState;
        }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            entity.maxLife = 100;
            entity.resetCounter();
            entity.patternCount = 0;
            base.setup(entity, privateMembers);
            // hitAreaB is written after base.setup, so any value the base writes there is replaced
            // by -64.
            entity.hitAreaB = -64;
        }

        /// <summary>
        /// 論理演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void update(
            CEnemy entity,
            object privateMembers,
            GameTime gameTime)
        {
            // The interval shrinks by 10 per difficulty step: 40, 30, 20 and 10 for values 0 to 3.
            // At difficulty 2, bullets fire when counter % 20 == 10.
            int fireInterval =
                (40 - ((ushort)(CVolatileData.difficulty) * 10));
            Vector2 position = entity.position;
            Vector2 toPlayer = CPlayer.instance.position - position;
            // The squared distance is compared with 64 * 64, so nothing fires while the player is
            // within 64 units.
            if (toPlayer.LengthSquared() > 64f * 64f)
            {
                // Firing also stops once the enemy is 96 or less above the field's bottom edge.
                if (position.Y < (CFrame.instance.fieldArea.Bottom - 96) &&
                    entity.counter % fireInterval == (fireInterval / 2))
                {
                    CShot shot = CShotManager.enemy.createDelayShot(
                        shotState.enemy, graphicState, entity.position);
                    // toPlayer is normalized only here, after the distance check has used its raw
                    // length.
                    toPlayer.Normalize();
                    shot.velocity =
                        CVectorUtil.rotate(toPlayer,
                            CStaticRandom.random.nextBlur(0.05235988f)) * 3.5f;
                    CGame.se.play(EAudioIndex.tan01.getAsset());
                }
            }
            // The base update runs on every tick, whether or not a bullet fired.
            base.update(entity, privateMembers, gameTime);
        }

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
            CEnemy entity,
            object privateMembers,
            IState nextState)
        {
            // patternCount is reset to 0 in setup and is not changed in this class, so an item
            // drops only if other code has changed it by the time the enemy runs out of life.
            if (entity.life <= 0 && entity.patternCount != 0)
            {
                CItemManager.instance.create(entity.position);
            }
            // Base teardown runs after the item is created.
            base.teardown(entity, privateMembers, nextState);
        }

        #endregion
    }
}
