/*
 * Enemy shot state that moves like the default enemy shot until it comes within 64 units of its
 * parent. It then bursts into ten shots spread around the direction to the player, plays a sound,
 * spawns an explosion gizmo and kills itself. setup resets the counter, and every method also
 * calls the default enemy shot state.
 */
using System;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.core;
namespace brarozo.thM.state.chr.shot.mei
{
	/// <summary>鵯メインショットの爆発状態です。</summary>
	sealed class CStateExplode : CState<CShot, object>
	{
		/// <summary>この状態を示すインスタンスです。</summary>
		public readonly static IState<CShot, object> instance =
			new CStateExplode();

		/// <summary>武器弾の基本挙動です。</summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>鵯メインショットの爆発状態です。</summary>
		private CStateExplode() { }

		/// <summary>この状態の開始処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>この状態の更新処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			// The squared distance is compared with 64 * 64 = 4096, so the burst triggers below a
			// distance of 64.
			if (Vector2.DistanceSquared(
				entity.position, entity.parent.position) < 64 * 64)
			{
				var rnd = CStaticRandom.random;
				Vector2 pos = entity.position;
				Vector2 v2 = CPlayer.instance.position - pos;
				// If the shot sits exactly on the player, the direction is zero and no shots
				// spawn. The sound, gizmo and kill still happen.
				if (v2.LengthSquared() > 0)
				{
					v2.Normalize();
					// The loop runs i from 4 down to 0, giving five random directions.
					for (int i = 5; (--i) >= 0; )
					{
						// Each direction gets a speed in [2, 6) and an offset angle in [-π/4, π/4)
						// from the line to the player, a 90-degree cone.
						float speed = (float)rnd.NextDouble() * 4f + 2f;
						float angle = ((float)rnd.NextDouble() - 0.5f)
							* ((float)Math.PI / 2f);
						var quarternion = Quaternion.CreateFromAxisAngle(
							Vector3.UnitZ, angle);
						var v2Transformed = Vector2.Transform(v2, quarternion);
						// Two shots per direction share one velocity: one at the burst point and
						// one 12 units ahead. Each pair therefore travels as a short line.
						for (int cnt = 2; (--cnt) >= 0; )
						{
							var pos2 = pos + (cnt == 0 ? Vector2.Zero :
								v2Transformed * 12);
							var shot = CShotManager.enemy.create(CStateShotDefault.enemy,
								CStateStatic.blueDuplex, pos2);
							shot.vector2Angle = shot.convertToAngleNOOP;
							shot.velocity = v2Transformed * speed;
						}
					}
				}
				CGame.se.play(EAudioIndex.kira00.getAsset());
				CGizmoManager.instance.create(gizmo.CStateExplode.enep, pos);
				entity.kill();
			}

			// The default update still runs on the frame the shot is killed.
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>この状態の描画時処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>この状態の終了処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(
			CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
