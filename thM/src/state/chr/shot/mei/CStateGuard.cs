/*
 * Behaviour for a guard shot that wraps the default enemy shot state and lives for 180 frames.
 * Each frame it sets the shot's angle, 0.09 for counter values 0 to 30 and 0.06 after. At frame
 * 180 it fires six micro shots toward the player, but only when the player is more than 64 units
 * away, then always leaves an explosion gizmo, plays a sound and kills itself. Two shared
 * instances exist, and plus and minus differ in shot colour and in how the six shots are angled.
 */
namespace brarozo.thM.state.chr.shot.mei
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.shot.anime;
	using brarozo.thM.state.chr.gizmo;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.core;
	using brarozo.nineball.util.math;

	/// <summary>
	/// 守り弾(五芒星)用の弾動作のAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CStateGuard
		: CState<CShot, Object>
	{
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState<CShot, Object> plus = new CStateGuard(1);

		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState<CShot, Object> minus = new CStateGuard(-1);

		/// <summary>
		/// 移動方向を表す値を返します。
		/// +1で右回り、-1で左回りになります。
		/// </summary>
		private readonly Int32 direction;

		/// <summary>
		/// 弾動作を返します。
		/// </summary>
		private readonly IState<CShot, Object> adaptee = CStateShotDefault.enemy;

		/// <summary>
		/// <see cref="CStateGuard"/>を初期化します。
		/// </summary>
		/// <param name="direction">移動方向を表す値。+1で右回り、-1で左回りになります。</param>
		private CStateGuard(Int32 direction)
		{
			this.direction = direction;
		}

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public override void setup(CShot entity, Object privateMembers)
		{
			// Resetting the counter makes the 30-frame and 180-frame thresholds count from the
			// start of this state.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CShot entity, Object privateMembers, GameTime gameTime)
		{
			Int32 count = entity.counter;
			entity.angle = (count >= 0 && count <= 30) ? 0.09f : 0.06f;
			if (count >= 180)
			{
				// The aim vector runs from this shot to the player.
				Vector2 velocity = CPlayer.instance.position - entity.position;
				Random rnd = CStaticRandom.random;
				CShotManager shots = CShotManager.enemy;
				// Squared length is compared with 64 × 64 = 4096, so shots are fired only when the
				// player is more than 64 units away; closer than that the shot just explodes.
				if (velocity.LengthSquared() > 64 * 64)
				{
					// After normalising, the vector has length 1, so the multiplier below is the
					// shot speed.
					velocity.Normalize();
					for (Int32 cnt = 6; --cnt >= 0; )
					{
						CShot shot = shots.createDelayShot(adaptee,
							(this == plus) ? CStateStatic.blueMicro : CStateStatic.aquaMicro, entity.position);
						shot.vector2Angle = shot.convertToAngleNOOP;
						// cnt runs 5 down to 0, giving speeds 4.0, 3.7, 3.4, 3.1, 2.8 and 2.5, so
						// the six shots line up along one path.
						shot.velocity = velocity * ((cnt * 0.3f) + 2.5f);
						// plus gives each shot a random angle in [-0.05, 0.05); minus gives every
						// shot π/4.
						Single angle = (this == plus) ? (((Single)rnd.NextDouble() - 0.5f) * 0.10f) : MathHelper.PiOver4;
						// The sign of the angle flips when the shot's patternCount is not zero.
						shot.angle = angle * ((entity.patternCount == 0) ? 1 : -1);
					}
				}
				CGizmoManager.instance.create(gizmo.CStateExplode.enep, entity.position);
				CGame.se.play(EAudioIndex.enep00.getAsset());
				entity.kill();
			}
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public override void draw(CShot entity, Object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		public override void teardown(CShot entity, Object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
