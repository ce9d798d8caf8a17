/*
 * Boss phase state that holds back the boss's other AI and starts the gauge timer on entry, and
 * drops a burst of items on exit. Setup commits the pattern AI to the reserved state, queues a
 * gun-port wander state after a delay, queues the move AI to reserved, and clears isTolerantBomb.
 * Update and draw do nothing. Teardown creates items around the boss and sets isTolerantBomb
 * again.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.entity.menu.taskManager;
	using brarozo.thM.state.chr.enemy.move.boss.hinode.ai8;
	using brarozo.thM.state.manager.play;
	using brarozo.thM.state.menu;
	using Microsoft.Xna.Framework;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// 呉ステージ [PHASE:8]
	/// </summary>
	internal sealed class CAIHinode8 : CState<CVariableOwner, object>
	{
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CAIHinode8()
		{
		}
		/// <summary>
		/// エンティティの初期化を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// The owner of the phase entity is the boss enemy; EBossAI picks out the boss's
			// pattern and move sub-entities.
			CEnemy selfEnm = (CEnemy)entity.owner;
			CEntity pe = EBossAI.pattern.getEntity(selfEnm);
			pe.nextState = CAIList.reserved;
			// The reserved state is committed at once, so the earlier pattern stops now; the
			// wander state is only queued after it.
			pe.commitNextState();
			pe.nextState = HinodeGunPortWanderAState.instance;
			// Holds the wander state back for 120 updates, which is 4 seconds at 30 updates per
			// second.
			pe.delayChangeState = 120;
			CGauge.instance.timer = 30;
			// The timer value is set before startTimer, so the gauge starts from 30.
			CGauge.instance.startTimer();
			// The move AI is only queued to reserved here, not committed at once.
			EBossAI.move.getEntity(selfEnm).nextState = CAIList.reserved;
			// Cleared for this phase and set back to true in teardown.
			selfEnm.isTolerantBomb = false;
		}
		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void update(CVariableOwner entity, object privateMembers,
				GameTime gameTime)
		{
		}
		/// <summary>
		/// 状態を描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void draw(CVariableOwner entity, object privateMembers,
				GameTime gameTime)
		{
		}
		/// <summary>
		/// エンティティの終了処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="nextState">次に設定される状態。</param>
		public override void teardown(CVariableOwner entity, object privateMembers,
				IState nextState)
		{
			CEnemy boss = (CEnemy)entity.owner;
			// First, 32 items scattered around the boss's own position.
			CItemManager.instance.create(boss.position, 32);
			const int COUNT = 9;
			Vector2 baseVector = new Vector2(0f, 10f);
			const float DISTANCE = 5f;
			// Nine points spaced 2π/9 apart, which is 40 degrees.
			float gap = MathHelper.TwoPi / COUNT;
			for (int i = 0; i < COUNT; i++)
			{
				Vector2 dir = Vector2.Transform(baseVector,
						Quaternion.CreateFromAxisAngle(Vector3.UnitZ, gap * i));
				// Each point is 50 units from the boss: the 10-length base vector times DISTANCE
				// 5.
				Vector2 pos = dir * DISTANCE;
				// 24 items at each point; with the centre burst that makes 32 + 9 × 24 = 248
				// items, each one taking the next entry of the item pattern table.
				CItemManager.instance.create(boss.position + pos, 24);
			}
			// Set again whichever state comes next.
			boss.isTolerantBomb = true;
		}
		/// <summary>
		/// このステートのインスタンスを取得します。
		/// </summary>
		[SuppressMessage("Microsoft.Performance",
				"CA1802: UseLiteralsWhereAppropriate", Justification = "冗長")]
		public static readonly IState<CVariableOwner, object> instance = new CAIHinode8();
	}
}
