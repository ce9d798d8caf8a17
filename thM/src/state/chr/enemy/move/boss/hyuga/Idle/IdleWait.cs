using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.sakuya;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Idle
{
	/// <summary>
	/// 開始前バラマキ。
	/// </summary>
	internal sealed class IdleWait : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new IdleWait();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private IdleWait()
		{
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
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
			// Waits until no event is running. The null check on nextState keeps this block to a
			// single run while the change is pending.
			if (!CEventManager.instance.isEventRunning && entity.nextState == null)
			{
				CEnemy me = (CEnemy)entity.owner;
				// The boss becomes hittable only here, when the fight actually starts.
				me.invincible = false;
				me.moveSlowdown(me.homePosition, 60);
				// The first attack starts after 90, while the boss returns home over 60; the gauge
				// timer gets 45.
				entity.nextState = brarozo.thM.state.chr.enemy.move.boss.hyuga.SplitShot.SplitShot2.left;
				entity.delayChangeState = 90;
				CGauge.instance.timer = 45;
				CGauge.instance.startTimer();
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
