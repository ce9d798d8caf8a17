/*
 * Handles the boss's first main-body phase entirely in setup and teardown. Setup puts the pattern
 * child entity into CAIList.reserved at once, queues HinodeWaitEventState after a 120 delay, sets
 * the gauge timer and decay, and makes the enemy non-tolerant to bombs. Teardown drops one
 * OPENITEM at the enemy, places nine THREE_UP items in a ring around it, and makes the enemy
 * tolerant to bombs again.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.hinode.ai0;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	/// <summary>
	/// 本体フェーズ 1 AIパターンです。
	/// </summary>
	internal sealed class CAIHinode1
		: CState<CVariableOwner, Object>
	{
		#region Singleton

		/// <summary>
		/// シングルトンのインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, Object> instance = new CAIHinode1();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIHinode1()
		{
		}

		#endregion

		/// <summary>
		/// 状態が開始されるとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		public override void setup( CVariableOwner entity, Object privateMembers )
		{
			CEnemy enemy = (CEnemy)entity.owner;
			CEntity child = EBossAIExtension.getEntity( EBossAI.pattern, enemy );
			child.nextState = CAIList.reserved;
			// Commits reserved right away, so the next two lines queue a second change instead of
			// overwriting it; if the order were swapped, reserved would never take effect.
			child.commitNextState( false );
			child.nextState = HinodeWaitEventState.instance;
			child.delayChangeState = 120;
			CGauge.instance.timer = 30;
			// Five times the shared CStateHinode.DACAY_RATE for this phase.
			enemy.decay = 5.0f * CStateHinode.DACAY_RATE;
			// Teardown sets this back to true, so bomb tolerance is off only while this phase
			// runs.
			enemy.isTolerantBomb = false;
		}

		/// <summary>
		/// 状態が更新されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void update( CVariableOwner entity,
			Object privateMembers, GameTime gameTime )
		{
		}

		/// <summary>
		/// 状態が描画されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void draw( CVariableOwner entity,
			Object privateMembers, GameTime gameTime )
		{
		}

		/// <summary>
		/// 状態が終了するとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown( CVariableOwner entity,
			Object privateMembers, IState nextState )
		{
			CEnemy enemy = (CEnemy)entity.owner;
			CItemManager.instance.create( enemy.position, OPENITEM );
			const Int32 CIRCUMSTANCE_NUM = 9;
			Vector2 baseVector = new Vector2( 0.0f, 10.0f );
			const Single DIST = 5.0f;
			// 2π/9 ≈ 0.698 radians, or 40 degrees, between neighbouring items.
			Single radian = MathHelper.TwoPi / CIRCUMSTANCE_NUM;
			for( Int32 i = 0; i < CIRCUMSTANCE_NUM; ++i )
			{
				// Rotating (0, 10) about the Z axis keeps its length of 10, so after multiplying
				// by DIST each item sits 50 units from the enemy; i = 0 gives the offset (0, 50).
				Vector2 rvec = Vector2.Transform( baseVector, Quaternion.
					CreateFromAxisAngle( Vector3.UnitZ, radian * i ) );
				Vector2 len = rvec * DIST;
				CItemManager.instance.create( enemy.position + len, THREE_UP );
			}
			enemy.isTolerantBomb = true;
		}

		/// <summary>
		/// 開くアイテム。
		/// </summary>
		private const UInt16 OPENITEM = 32;

		/// <summary>
		/// 1UPアイテム。
		/// </summary>
		private const UInt16 THREE_UP = 24;
	}
}
