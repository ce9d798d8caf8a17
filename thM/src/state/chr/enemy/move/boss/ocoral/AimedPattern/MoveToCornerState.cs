/*
 * Moves the boss to a fixed point near the bottom-right corner of the field, marks its arrival
 * with a sound and a hidden explosion gizmo, and then passes control to AimedShotState. Everything
 * is timed by the entity's counter, which setup resets, and each step fires once at an exact
 * counter value: 0, then EXPIRES, then EXPIRES + 60. A next state that other code has already
 * scheduled is left alone.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.manager;
    using brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern;
    using brarozo.thM.state.chr.gizmo;
    using brarozo.thM.state.chr.shot.anime;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class MoveToCornerState :
        CState<CVariableOwner, object>
    {
        /// <summary>
        /// Counter value at which the move toward target is expected to be done; the same value
        /// also times the arrival effect (120) and, plus 60, the hand-off (180).
        /// </summary>
        private const int EXPIRES = 120;

        public static readonly IState<CVariableOwner, object> instance =
            new MoveToCornerState();

        /// <summary>
        /// Read-only and computed once for every instance in the static constructor, so a field
        /// area that changes later is not picked up here.
        /// </summary>
        public static readonly Vector2 target;

        static MoveToCornerState()
        {
            Rectangle frame = CFrame.instance.fieldArea;
            // Insets the corner by 24 on both axes, so with a field whose Right is 400 and Bottom
            // is 448 the boss heads for (376, 424).
            target = new Vector2(frame.Right - 24, frame.Bottom - 24);
        }

        MoveToCornerState() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Starts patternCount from 0 for the boss owner on entering this state.
            enemy.patternCount = 0;
            // The update switch matches on exact counter values, so without this reset case 0
            // would never be reached again and the move would not start.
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
            switch (entity.counter)
            {
                // The move is issued once, on the first counter value, with EXPIRES as its
                // duration.
                case 0:
                    enemy.moveSlowdown(target, EXPIRES);
                    break;
                // The sound and the hidden explode gizmo appear at the boss's position at the
                // moment the move's duration runs out.
                case EXPIRES:
                    CGame.se.play(EAudioIndex.power0.getAsset());
                    CGizmoManager.instance.create(CStateExplode.hidden, enemy.position);
                    break;
                case EXPIRES + 60:
                    // The null check keeps any transition already set by other code from being
                    // overwritten by AimedShotState.
                    if (entity.nextState == null)
                    {
                        entity.nextState = AimedShotState.instance;
                    }
                    break;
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
