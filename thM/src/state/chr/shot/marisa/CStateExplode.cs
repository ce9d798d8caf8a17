/*
 * Behaviour for an exploding enemy shot that moves through the curve state CStateShotCurve.C.
 * Every fifth frame while it is inside the enlarged field it sheds two mirrored star shots and
 * plays a sound. On the thirtieth frame it bursts into a ring of 16 rice shots, spawns an
 * explosion gizmo, plays a sound and kills itself. Movement, drawing and teardown are passed to
 * the wrapped curve state.
 */
namespace brarozo.thM.state.chr.shot.marisa
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.graphics;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.shot.anime;

	/// <summary>
	/// マリサ用爆発弾の弾動作のAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CStateExplode
		: CState<CShot, Object>
	{
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState<CShot, Object> instance = new CStateExplode();
		/// <summary>
		/// 画面表示領域を返します。
		/// </summary>
		private readonly Rectangle fieldArea;

		/// <summary>
		/// 弾動作を返します。
		/// </summary>
		private readonly IState<CShot, Object> adaptee = CStateShotCurve.C;

		/// <summary>
		/// <see cref="CStateExplode"/>を初期化します。
		/// </summary>
		private CStateExplode()
		{
			// The copy of the frame's field area grows by 48 on every side, so star shots are
			// still shed slightly outside the visible field.
			Rectangle area = CFrame.instance.fieldArea;
			area.Inflate(48, 48);
			fieldArea = area;
		}

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public override void setup(CShot entity, Object privateMembers)
		{
			// The counter is reset so the 5-frame rhythm and the 30-frame burst are timed from the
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
			Vector2 position = entity.position;
			// Counter values 0, 5, 10, ... trigger a pair of star shots, including the value 30 on
			// which the ring burst also happens.
			if (count % 5 == 0)
			{
				if (fieldArea.Contains((Int32)position.X, (Int32)position.Y))
				{
					CShotManager shots = CShotManager.enemy;
					// The loop runs with cnt 1 then 0; cnt 0 uses the positive angle and cnt 1 its
					// mirror, giving a symmetric pair.
					for (Int32 cnt = 2; --cnt >= 0; )
					{
						// At counter 0 the angle is ±π, so both stars head straight back along the
						// parent's path. At counter 10 it is ±(π − 0.2), about ±2.94 rad, so the
						// pair opens slightly away from straight back.
						Single angle = (MathHelper.Pi - entity.counter * 0.02f) * ((cnt == 0) ? 1 : -1);
						Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
						CShot shot = shots.createDelayShot(CStateShotDefault.enemy,
							CStateStatic.orangeStar, position);
						// Each star takes the parent's current velocity rotated about the z axis
						// by that angle, at 40% of its speed.
						shot.velocity = Vector2.Transform(entity.velocity, rotate) * 0.4f;
					}
					CGame.se.play(EAudioIndex.kira00.getAsset());
				}
			}

			// On the burst frame 16 rice shots are created; the loop gives cnt 15 down to 0.
			if (count >= 30)
			{
				for (Int32 cnt = 16; --cnt >= 0; )
				{
					CShot shot = CShotManager.enemy.create(CStateShotDefault.enemy,
						CStateStatic.indigoRice, position);
					shot.vector2Angle = shot.convertToAngleNOOP;
					// All ring shots get the same downward velocity of 2; their directions differ
					// only through angle on the next line, with vector2Angle set to
					// convertToAngleNOOP.
					shot.velocity = Vector2.UnitY * 2.0f;
					// The angle is interpolated between 0 and 2π by cnt out of 16, spreading the
					// shots around a full circle in steps of π/8.
					shot.angle = CInterpolate.lerpClampLinear(0, MathHelper.TwoPi, cnt, 16.0f);
				}
				// gizmo.CStateExplode is the explosion effect state in the gizmo namespace, not
				// this class.
				CGizmoManager.instance.create(gizmo.CStateExplode.enep, position);
				CGame.se.play(EAudioIndex.tan01.getAsset());
				entity.kill();
			}
			// The wrapped state is updated even on the frame the shot is killed.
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
