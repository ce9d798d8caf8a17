/*
 * Fires its whole pattern in setup: one wide aqua-ring shot at the player, then several full rings
 * of big bullets, each ring starting further round and moving faster than the last. The shots spin
 * in the direction given by dir. Update only plays a second sound at 80, and at 120 it switches to
 * the twin instance, so left and right alternate and flip the spin each time. Difficulty sets both
 * the bullets per ring and the number of rings.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.sakuya;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.SplitShot
{
	/// <summary>
	/// 扇発射。
	/// </summary>
	internal sealed class SplitShot2 : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object>
			left = new SplitShot2(+1, CAISplitShot.left),
			right = new SplitShot2(-1, CAISplitShot.right);

		/// <summary>向き。</summary>
		private readonly int dir;

		/// <summary>弾状態。</summary>
		private readonly IState stateShot;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private SplitShot2(int dir, IState stateShot)
		{
			this.dir = dir;
			this.stateShot = stateShot;
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// The reset makes update's checks at 80 and 120 count from this volley's start.
			entity.resetCounter();
			CEnemy me = (CEnemy)entity.owner;
			int diff = (int)CVolatileData.difficulty;
			// For a difficulty casting to 2: way is 24, rings is (int)5.0 = 5 and angle is 2π / 24
			// (15°). At 1, rings is (int)4.5 = 4.
			int way = 12 + diff * 6;
			int rings = (int)(4.0f + diff * 0.5f);
			float angle = MathHelper.TwoPi / way;
			float speed = 1.8f;

			Vector2 position = me.position;
			Vector2 velocity = CVectorUtil.normalize(
				CPlayer.instance.position - position, Vector2.UnitY);

			Quaternion rotateQuaternion1 = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, angle);
			// Each ring's start direction turns by 2 × angle / rings. With way 24 and 5 rings,
			// that is 6° per ring.
			Quaternion rotateQuaternion2 = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, angle / rings * 2.0f);

			// This shot uses speed before the loop raises it, so it moves at 1.8 × 1.4 = 2.52.
			CPatternShot._roundWideShot01(
				position,
				velocity * speed * 1.4f,
				0.3f,
				5,
				4,
				20,
				CStateStatic.aquaRing);

			// b runs from rings − 1 down to 0. With 5 rings the delay argument 10 − b goes 6, 7,
			// 8, 9, 10 while speed goes 1.8, 2.4, 3.0, 3.6, 4.2, so the fastest ring gets the
			// largest delay.
			int b = rings;
			while (--b >= 0)
			{
				Vector2 value = velocity;
				int w = way;
				// Each inner pass steps value by a full angle, so way shots close the circle.
				// velocity stays at the ring's start direction.
				while (--w >= 0)
				{
					CShot shot = CShotManager.enemy.createDelayShot(
						stateShot, CStateStatic.purpleBig, position, 10 - b);
					shot.velocity = value * speed;
					// dir is +1 for left and −1 for right, so the twins' bullets spin in opposite
					// ways.
					shot.angular = dir * 0.1f;
					value = Vector2.Transform(value, rotateQuaternion1);
				}
				// Speed and start direction change only after a whole ring, so all bullets in one
				// ring share both.
				speed += 0.6f;
				velocity = Vector2.Transform(velocity, rotateQuaternion2);
			}

			CGame.se.play(EAudioIndex.tan00.getAsset());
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
			switch (entity.counter)
			{
				case 80:
					CGame.se.play(EAudioIndex.kira00.getAsset());
					break;
				case 120:
					// Setup of the twin resets the counter, so the pair keeps alternating every
					// 120 counts.
					entity.nextState = this == left ? right : left;
					break;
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
		}
	}
}
