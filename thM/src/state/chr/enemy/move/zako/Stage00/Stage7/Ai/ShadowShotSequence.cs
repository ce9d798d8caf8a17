/*
 * Fires a short aimed burst from a shadow enemy. Setup resets the counter and plays a sound.
 * Update acts only on every fourth counter value: at counter 0, 4, 8, 16, 20 and 24 it creates one
 * delayed bullet at the shadow, skipping 12. At 28 it sets CAIList.reserved and returns, so six
 * bullets are fired per entry. The graphic depends on difficulty.en().
 */
namespace brarozo.thM.state.chr.enemy.move.zako.Stage00.Stage7.Ai
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.flyweight.chr.ai;
    using brarozo.thM.state.chr.shot.anime;
    using shotState = brarozo.thM.state.chr.shot.CStateShotDefault;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class ShadowShotSequence :
        CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance =
            new ShadowShotSequence();

        ShadowShotSequence() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CShadow shadow = (CShadow)entity.owner;
            entity.resetCounter();
            // The sound plays once when the sequence starts, not for each bullet.
            CGame.se.play(EAudioIndex.tan01.getAsset());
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
            int counter = entity.counter;
            // Odd counter values and those not divisible by 4 do nothing, so shots are four steps
            // apart.
            if ((counter % 4) == 0)
            {
                int patCount = (counter / 4);
                // The patCount 7 check comes first, so no bullet is fired on the final step.
                if (patCount == 7)
                {
                    entity.nextState = CAIList.reserved;
                    return;
                }
                else if (patCount != 3)
                {
                    // The aim is taken from the parent's position, not the shadow's. Each bullet
                    // starts at the shadow but travels parallel to the line from the parent to the
                    // player.
                    Vector2 pos = ((CEnemy)entity.owner).parent.position;
                    // The final argument 5 is passed to createDelayShot, the same for every shot.
                    CShot shot = CShotManager.enemy.createDelayShot(
                        shotState.enemy,
                        (CVolatileData.difficulty.en() ? CStateStatic.aquaWedge : CStateStatic.redEllipse),
                        ((CEnemy)entity.owner).position,
                        5);
                    // Each shot re-reads the player position, so the aim follows the player across
                    // the burst.
                    shot.velocity = CVectorUtil.normalize(
                        CPlayer.instance.position - pos,
                        Vector2.UnitY,
                        3.0f);
                }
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
            IState nextState) { }

        #endregion
    }
}
