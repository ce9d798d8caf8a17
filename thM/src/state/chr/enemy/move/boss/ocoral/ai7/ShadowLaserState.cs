/*
 * Runs a boss attack phase that involves a first child, a shadow and a laser. Setup resets the
 * counter, sends the first child (if any) into CAIOcoralBurst, creates a shadow above the field
 * parented to the boss, and starts a slow laser from the boss. Each update counts toward a volley
 * every 80 counter steps: a ring of white bullets aimed at the player, whose count and speed grow
 * with difficulty. Teardown sends the boss and child back home and kills every shadow.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7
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
    using brarozo.thM.entity.game.manager;
    using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7;
    using brarozo.thM.state.chr.laser;
    using brarozo.thM.state.chr.shot.anime;
    using brarozo.thM.state.utils;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class ShadowLaserState :
        CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance =
            new ShadowLaserState();

        ShadowLaserState() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CEnemy enemy = (CEnemy)entity.owner;
            // The first child slot can be empty, so the child is only redirected when one exists.
            if (enemy.childs[0] != null)
            {
                enemy.childs[0].aiList[0].nextState = CAIOcoralBurst.instance;
            }
            // The shadow is created at the horizontal center of the frame, at Y = -256.
            CShadow shadow =
                (CShadow)CEnemyManager.shadow.create(
                    CStateShadowBase.noop,
                    new Vector2(CFrame.instance.centerV2.X, -256));
            // The shadow is linked to the boss as its parent and, like the other settings below,
            // is configured right after creation.
            shadow.parent = enemy;
            shadow.overAndKill = false;
            shadow.life = 0xffffff;
            CAILaser.forSlow.create(enemy, CStateGraphics.redCard);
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
            // The first volley comes at counter 79 and the next ones at 159, 239 and so on, so
            // there is a 79-step pause after setup.
            if (entity.counter % 80 == 79)
            {
                CGame.se.play(EAudioIndex.tan00.getAsset());
                // The difficulty is cast to ushort and used as a number. At difficulty 2 the ring
                // has 4 + 2 = 6 bullets and speed factor 2 * 0.5 + 2 = 3.
                int way = (ushort)CVolatileData.difficulty;
                CEnemy enemy = (CEnemy)entity.owner;
                Vector2 position = enemy.position;
                // The aim is taken from the boss's current position to the player's on the firing
                // tick, so each volley re-aims.
                Vector2 toPlayer = CVectorUtil.normalize(
                    CPlayer.instance.position - position, Vector2.UnitY);
                CPatternShot._roundShot01(
                    enemy.position, toPlayer * ((way * 0.5f) + 2f),
                    4 + way, 10, CStateStatic.whiteRing);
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
            // Both moves take 50 steps and run regardless of which state comes next.
            enemy.moveSlowdown(enemy.homePosition, 50);
            if (enemy.childs[0] != null)
            {
                CEnemy child = (CEnemy)enemy.childs[0];
                // The child's AI is set to CAIList.reserved before it is sent home, which stops
                // any burst that setup started.
                child.aiList[0].nextState = CAIList.reserved;
                child.moveSlowdown(child.homePosition, 50);
            }
            // allKill is applied to every shadow in the manager, not only the one this state
            // created.
            CEnemyManager.shadow.ForEach(CEnemyManager.allKill);
        }

        #endregion
    }
}
