/*
 * Extends the ring-shot base so that each phase change turns a velocity vector, kept in the
 * owner's first two value slots, by a fixed step about the Z axis. The rotated vector is written
 * back before the base handler runs. At phase 20 the AI slot is also switched to CAIList.reserved.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.ripple;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave9.ai
{
	/// <summary>
	/// 結晶Bの第2 AIです。
	/// </summary>
	internal sealed class RotateOnPhaseAI : CStateRingShotBase
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new RotateOnPhaseAI();
		/// <summary>
		/// 回転基数を取得します。
		/// </summary>
		private readonly Quaternion rotate =
			Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / 43.0f);
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private RotateOnPhaseAI()
		{
		}
		/// <summary>
		/// 配置用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="phase">フェーズ。</param>
		protected override void onChangedPhase(CVariableOwner entity, int phase)
		{
			CEnemy owner = (CEnemy)(entity.owner);
			Vector2 velocity = new Vector2(owner.values[0], owner.values[1]);
			// rotate is TwoPi / 43, about 8.4 degrees per phase, so 43 phase changes would make
			// one full turn.
			velocity = Vector2.Transform(velocity, rotate);
			owner.values[0] = velocity.X;
			owner.values[1] = velocity.Y;
			// The switch is only requested here, and the base handler still runs for phase 20.
			if (phase == 20) entity.nextState = CAIList.reserved;
			// The write-back comes first, so when the base handler runs the stored vector is
			// already rotated for this phase.
			base.onChangedPhase(entity, phase);
		}
	}
}
