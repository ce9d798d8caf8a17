using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{
	/// <summary>
	/// 用紫アイ。
	/// </summary>
	internal sealed class CAIHyugaA2 : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA2();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIHyugaA2()
		{
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Committing reserved ends whatever pattern is running now. The clockwise rotating
			// shot is then queued to start after a delay of 120.
			CEntity ent = EBossAI.pattern.getEntity((CEnemy)entity.owner);
			ent.nextState = CAIList.reserved;
			ent.commitNextState(false);
			ent.nextState = brarozo.thM.state.chr.enemy.move.boss.hyuga.SpiralPattern.HyugaRotatingShotState.Clockwise;
			ent.delayChangeState = 120;
			// This phase gets a gauge timer of 40, started here.
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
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
			// This state does nothing per tick itself; the attack runs on the pattern sub-entity.
			int counter = entity.counter;
			CEnemy me = (CEnemy)entity.owner;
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
