/*
 * Extends CStateRingShotBase to aim a ring pattern at the player. On entry, after the base setup,
 * it stores a velocity of length 4.3 toward the player in values[0..1]. It also stores a rotation
 * about Z of 2π divided by the difficulty's entry in the inherited ways table, as quaternion parts
 * in values[2..5]. When the phase reaches 6 it schedules RotateOnPhaseAI and then lets the base
 * handle the phase.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave9.ai
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave9.ai;
    using graphicState = brarozo.thM.state.chr.shot.anime.CStateStatic;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class AimedWaySpread : CStateRingShotBase
    {
        /// <summary>
        /// new hides the base class's instance field, so CStateRingShotBase.instance and
        /// AimedWaySpread.instance are different objects.
        /// </summary>
        new public static readonly IState<CVariableOwner, object> instance =
            new AimedWaySpread();

        AimedWaySpread() { }

        #region IState 実装 (オーバーライド用)

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The base setup runs first, so these six values are written after it and override
            // anything the base put in values[0..5].
            base.setup(entity, privateMembers);
            CEnemy enemy = (CEnemy)entity.owner;
            Vector2 vector =
                CVectorUtil.normalize(
                    CPlayer.instance.position - enemy.position,
                    Vector2.UnitY,
                    4.3f);
            // The step angle is one full turn divided by the ring count; a ways entry of 8 gives
            // π/4.
            Quaternion rotate = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ,
                (MathHelper.Pi * 2f) / ways[(ushort)CVolatileData.difficulty]);
            // The quaternion is split into four floats because values holds only floats.
            enemy.values[0] = vector.X;
            enemy.values[1] = vector.Y;
            enemy.values[2] = rotate.X;
            enemy.values[3] = rotate.Y;
            enemy.values[4] = rotate.Z;
            enemy.values[5] = rotate.W;
        }

        /// <summary>
        /// フェーズが推移したときに呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="phase">変更後のフェーズ</param>
        protected override void onChangedPhase(
            CVariableOwner entity,
            int phase)
        {
            // nextState is set before the base sees the phase, and the base still runs for every
            // phase, including 6.
            if (phase == 6)
            {
                entity.nextState = RotateOnPhaseAI.instance;
            }
            base.onChangedPhase(entity, phase);
        }

        #endregion
    }
}
