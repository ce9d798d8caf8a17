/*
 * Runs a boss phase in which the boss summons a partner enemy, fires a bullet-event group on every
 * update, and drifts around its home position. Setup spawns the partner, links it to the boss
 * through parent and linkDamageDecay, and keeps it in a field of the shared singleton so teardown
 * can kill it. The boss's decay rises in steps with the boss's own counter, which setup resets.
 * Teardown queues this same state again after a delay of 60 and bumps patternCount, so each end
 * starts a fresh run with a new partner.
 */
using System.Collections.Generic;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.collection;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Summon
{
	/// <summary>
	/// 1 週目 3 面スペル カード ステージ ボス "射命丸 文" スタート。
	/// </summary>
	internal sealed class SummonHyuga : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new SummonHyuga();

		/// <summary>制限時間。</summary>
		private const int LIMIT = 120;

		/// <summary>
		/// 球体弾発射状態のリスト。
		/// </summary>
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_03s"];

		/// <summary>
		/// 仲間の文。
		/// </summary>
		private CEnemy enemy_hyuga;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private SummonHyuga()
		{
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy me = (CEnemy)entity.owner;
			// Both counters are reset because update reads me.counter for the decay steps and the
			// wander timing. A stale count would skip or misplace them.
			entity.resetCounter();
			me.resetCounter();
			// Decay starts at 3× DACAY_RATE; update raises it to 4× at 240 and 6× at 480.
			me.decay = 3.0f * CStateHinode.DACAY_RATE;
			Vector2 position = new Vector2(+220.0f, +0.0f);
			// The partner starts at (220, 0) with velocity (0, 5). The reference is kept in the
			// singleton's field for teardown.
			enemy_hyuga =
				CEnemyManager.enemy.create(
					brarozo.thM.state.chr.enemy.move.zako.ex.CAIEX.EX_HYUGA01,
					CStateBoss.hyuga,
					position);
			enemy_hyuga.velocity = new Vector2(0.0f, 5.0f);
			enemy_hyuga.parent = me;
			// The partner's damage link is set to 3, the same factor as the boss's starting decay
			// multiplier.
			enemy_hyuga.linkDamageDecay = 3.0f;
			// The boss eases into its home position over 30.
			me.moveSlowdown(me.homePosition, 30);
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
			CEnemy me = (CEnemy)entity.owner;
			// The whole group is handed over with the boss on every update.
			GunPortUtils.occurGunPortBulletEvent(me, bulletGroup);
			// Exact equality makes each decay step happen once. A count that jumped past 240 or
			// 480 would leave decay unchanged.
			if (me.counter == 240)
			{
				me.decay = 4.0f * CStateHinode.DACAY_RATE;
			}
			else if (me.counter == 480)
			{
				me.decay = 6.0f * CStateHinode.DACAY_RATE;
			}

			// This is true at counts 179, 359, 539 and so on. The target spans home ± 60 in x and
			// home ± 30 in y: a nextFloat of 0.5 gives home itself, and 0 gives home − (60, 30).
			if (me.counter % 180 == 179)
			{
				float mx = 60.0f;
				float my = 30.0f;
				float x = me.homePosition.X - mx + mx * 2.0f * CStaticRandom.random.nextFloat();
				float y = me.homePosition.Y - my + my * 2.0f * CStaticRandom.random.nextFloat();
				me.moveSlowdown(new Vector2(x, y), 60);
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
			// enemy_hyuga must already have been set by setup, since it is used here without a
			// check.
			enemy_hyuga.kill();
			CEnemy me = (CEnemy)entity.owner;
			// Re-queueing this state with delay 60 restarts the phase. Setup then runs again,
			// resets the counters and summons a new partner.
			entity.nextState = this;
			entity.delayChangeState = 60;
			me.patternCount++;
		}
	}
}
