/*
 * AI-slot state that waits until no event is running, then starts the boss's first attack. It
 * lifts invincibility, hands the move AI to the reserved state, queues RandomFallShotState with a
 * delay of 90 and starts a 45 gauge timer.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.move.boss.genya.Pattern1;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.AiOpening
{
	/// <summary>
	/// 移動ステートです。
	/// </summary>
	internal sealed class TimedAiSwitch : CState<CVariableOwner, object>
	{
		#region フィールド

		/// <summary>
		/// 状態のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new TimedAiSwitch();

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="TimedAiSwitch"/>の新しいインスタンスを初期化します。
		/// </summary>
		private TimedAiSwitch()
		{
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Resetting the counter gives each entry into this state a fresh count.
			entity.resetCounter();
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// The nextState check makes the switch fire once: after it queues a state, later
			// updates skip the block.
			if (!CEventManager.instance.isEventRunning && entity.nextState == null)
			{
				// The owner must be a CEnemy, or the cast throws InvalidCastException.
				CEnemy enemy = (CEnemy)entity.owner;
				enemy.invincible = false;
				EBossAI.move.getEntity(enemy).nextState = CAIList.reserved;
				entity.nextState = RandomFallShotState.instance;
				// nextState and delayChangeState are set together, so RandomFallShotState is
				// entered after a delay of 90 rather than at once.
				entity.delayChangeState = 90;
				// The gauge timer is given 45 before it is started.
				CGauge.instance.timer = 45;
				CGauge.instance.startTimer();
			}
		}

		/// <summary>
		/// 描画処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 終了処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}

		#endregion
	}
}
