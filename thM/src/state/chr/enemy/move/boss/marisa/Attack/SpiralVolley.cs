/*
 * Fires a rotating spiral from gun ports placed on a circle around the enemy, with the circle
 * shrinking over LIMIT counts. On teardown it fires one aimed star and chooses what follows. The
 * two instances differ in port count and in how far each shot's angle is bent from its port's
 * direction. Difficulty, cast to int, indexes both the interval and speed tables, so each table
 * needs an entry for every difficulty value. After patternA the next state is MarisaRingShotState;
 * after patternB it is patternB again, with allowSameState turned on in setup.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.marisa;
using brarozo.thM.state.utils;
using CStateStatic = brarozo.thM.state.chr.shot.anime.CStateStatic;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
	/// <summary>双つの惑星</summary>
	internal sealed class SpiralVolley : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 弾幕状態 (飛距離:長)
		/// </summary>
		public static readonly IState<CVariableOwner, object> patternA = new SpiralVolley(
			4,
			MathHelper.Pi * 0.75f);

		/// <summary>
		/// 弾幕状態 (飛距離:短)
		/// </summary>
		public static readonly IState<CVariableOwner, object> patternB = new SpiralVolley(
			5,
			-MathHelper.Pi * 0.50f);

		/// <summary>制限時間。</summary>
		private const int LIMIT = 120;

		/// <summary>銃口の数。</summary>
		private readonly int gunport;

		/// <summary>屈曲度。</summary>
		private readonly float bend;

		/// <summary>発射可能な弾種。</summary>
		private readonly IState[] shotType = 
		{
			CStateStatic.redDuplex,
			CStateStatic.yellowBall
		};

		/// <summary>弾速リスト。</summary>
		private readonly float[] speed =
		{
			1.5f,
			2.0f,
			2.5f,
			3.0f
		};

		/// <summary>発射間隔リスト。</summary>
		private readonly int[] intervals =
		{
			6,
			3,
			3,
			3
		};

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="gunport">銃口の数。</param>
		/// <param name="bend">屈曲角度。</param>
		private SpiralVolley(int gunport, float bend)
		{
			this.gunport = gunport;
			this.bend = bend;
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// This lets the same instance follow itself, as patternB's teardown requests.
			entity.allowSameState = true;
			// update's counter drives the firing interval, the radius and the rotation, so each
			// run starts them all from 0.
			entity.resetCounter();
		}

		/// <summary>
		/// 毎フレーム呼び出されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(
			CVariableOwner entity,
			object privateMembers,
			GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;

			// Difficulty index 0 fires every 6 counts; indices 1 to 3 fire every 3.
			if (counter % intervals[(int)CVolatileData.difficulty] == 0)
			{
				// The radius goes from 48 at count 0 to 8 at LIMIT and, being clamped, stays at 8
				// after that.
				float radius = CInterpolate.lerpClampInQuad(48.0f, 8.0f, counter, LIMIT);
				int i = gunport;
				while (--i >= 0)
				{
					// Ports are spaced evenly, and i never reaches gunport, so no port repeats at
					// 2π. For patternA at count 0 they sit at 0, π/2, π and 3π/2. The whole set
					// turns 0.05 rad per count, which is 0.3 rad between volleys six counts apart.
					float angle = CInterpolate.lerpClampLinear(0.0f, MathHelper.TwoPi, i, gunport) + (counter * 0.05f);
					Quaternion quaternion = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
					Vector2 offset = Vector2.Transform(Vector2.UnitY * radius, quaternion);
					// Even ports use redDuplex and odd ports yellowBall, so patternB's five ports
					// give three red and two yellow.
					CShot shot = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy, shotType[i & 0x01], enemy.position + offset);
					// Velocity is a plain UnitY multiple, and the heading goes separately into
					// angle, offset from the port direction by bend. bend is +0.75π for patternA
					// and −0.5π for patternB.
					shot.vector2Angle = shot.convertToAngleNOOP;
					shot.velocity = Vector2.UnitY * speed[(int)CVolatileData.difficulty];
					shot.angle = angle + bend;
				}
				CGame.se.play(EAudioIndex.tan00.getAsset());

				// A new random move starts only when the enemy has all but stopped (speed below
				// 0.01), so a move in progress is not restarted.
				if (enemy.velocity.LengthSquared() < 0.0001f)
				{
					enemy.moveRandom(new Vector2(30.0f, 0.0f), new Vector2(60.0f, 20.0f), 60);
				}
			}

			// Firing is checked before this test, so a volley still goes out at the count that
			// ends the phase if it lands on the interval.
			if (counter >= LIMIT)
			{
				entity.nextState = CAIList.reserved;
			}
		}

		/// <summary>
		/// 毎フレーム呼び出されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw(
			CVariableOwner entity,
			object privateMembers,
			GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態終了直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="nextState">状態終了後に遷移する状態。</param>
		public override void teardown(
			CVariableOwner entity,
			object privateMembers,
			IState nextState)
		{
			CEnemy me = (CEnemy)entity.owner;

			Vector2 velocity = CPlayer.instance.position - me.position;
			// The aimed shot is skipped when the enemy sits exactly on the player, where
			// normalising a zero vector gives no usable direction.
			if (velocity.LengthSquared() > 0.0f)
			{
				velocity.Normalize();
				CShot shot = CShotManager.enemy.createDelayShot(CStateTailShot.instance, CStateStatic.orangeBigStar, me.position);
				shot.velocity = velocity * 4.0f;
				CGame.se.play(EAudioIndex.tan00.getAsset());
			}

			// entity.nextState is written again here, after the change that invoked teardown.
			// patternA moves on after a delay of 60, while patternB names itself and runs again.
			if (this == patternA)
			{
				entity.nextState = MarisaRingShotState.instance;
				entity.delayChangeState = 60;
			}
			else
			{
				entity.nextState = patternB;
			}
		}
	}
}
