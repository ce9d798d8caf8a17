/*
 * Moves a shadow enemy out from its parent along a rotating offset, growing the offset's length
 * from 0 to 64 over 90 counts, then hands over to FollowParentState. The unscaled direction lives
 * in the shadow's values[1] and values[2] and is turned by CAIShadow.instance.rotate on each
 * update. At the hand-over, the full-length offset is written into those slots instead. A shadow
 * whose parent is null disposes itself rather than moving.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit
{
	/// <summary>
	/// 中心へ戻りながら分裂。
	/// </summary>
	internal sealed class OrbitFollow : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new OrbitFollow();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private OrbitFollow()
		{
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Update passes counter to the lerp as its progress, so the reset makes the offset
			// start at length 0.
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
			CEnemy shadow = (CEnemy)entity.owner;
			CCharacter master = shadow.parent;
			// Without a parent there is no point to follow, so the shadow is disposed.
			if (master == null)
			{
				shadow.Dispose();
			}
			else
			{
				int counter = entity.counter;
				Vector2 stanceVect = new Vector2(shadow.values[1], shadow.values[2]);
				// The rotated direction is stored back before scaling. The slots therefore keep
				// only the direction, and the growing length is reapplied each update rather than
				// compounding.
				stanceVect = Vector2.Transform(stanceVect, CAIShadow.instance.rotate);
				shadow.values[1] = stanceVect.X;
				shadow.values[2] = stanceVect.Y;
				// The length factor is 0 at count 0, 32 at 45 and 64 at 90, times the stored
				// vector's own length.
				stanceVect *= CInterpolate.lerpLinear(0.0f, FIELD_LENGTH, counter, 90.0f);

				// From 90 on, the slots hold the scaled offset, so the state change sees the
				// full-length value rather than the bare direction.
				if (counter >= 90)
				{
					entity.nextState = FollowParentState.instance;
					shadow.values[1] = stanceVect.X;
					shadow.values[2] = stanceVect.Y;
				}

				// Velocity is set to the whole gap to the target point rather than a capped speed.
				shadow.velocity = (master.position + stanceVect) - shadow.position;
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

		/// <summary>移動できる最も遠い距離。</summary>
		private const float FIELD_LENGTH = 64.0f;
	}
}
