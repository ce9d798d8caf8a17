/*
 * Runs a boss phase that immediately switches the boss's pattern sub-entity to CAIList.reserved
 * and queues Pattern5.WanderWideDecayState after a delay of 120. Setup also starts the gauge timer
 * at 30 and points the move sub-entity at the reserved state. While the phase runs, isTolerantBomb
 * is off. Teardown drops items in a ring around the boss and turns the flag back on, so setup and
 * teardown must stay paired.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.ex;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	/// <summary>
	/// 文ボス連携。
	/// </summary>
	internal sealed class CAIHinode5 : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIHinode5();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIHinode5()
		{
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy boss = (CEnemy)entity.owner;
			CEntity ent = EBossAI.pattern.getEntity(boss);
			// The reserved state is committed at once, so the pattern entity leaves its previous
			// state now. Assigning nextState alone would be overwritten by the wander state queued
			// two lines below.
			ent.nextState = CAIList.reserved;
			ent.commitNextState(false);
			ent.nextState = Pattern5.WanderWideDecayState.instance;
			// The wander state takes over only after this delay of 120.
			ent.delayChangeState = 120;
			// The timer value is set before startTimer, so the gauge counts from 30.
			CGauge.instance.timer = 30;
			CGauge.instance.startTimer();

			// Unlike the pattern entity, the move entity has nextState set with no commit call.
			CEntity ent2 = EBossAI.move.getEntity(boss);
			ent2.nextState = CAIList.reserved;

			boss.isTolerantBomb = false;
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
			// One item with argument 32 goes at the boss's centre, then a ring of nine items with
			// argument 24 surrounds it.
			CItemManager.instance.create(me.position, 32);
			int way = 9;
			Vector2 vector = new Vector2(0.0f, 10.0f);
			float speed = 5.0f;
			// The ring step is 2π / 9 ≈ 0.698 rad (40°). The radius is (0, 10) × 5 = 50 units, so
			// the first item lands at me.position + (0, 50).
			float angle = MathHelper.TwoPi / way;
			for (int i = 0; i < way; i++)
			{
				Vector2 normal = Vector2.Transform(vector, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle * i));
				Vector2 v = normal * speed * 1.0f;
				CItemManager.instance.create(me.position + v, 24);
			}
			// This restores the flag that setup cleared.
			me.isTolerantBomb = true;
		}
	}
}
