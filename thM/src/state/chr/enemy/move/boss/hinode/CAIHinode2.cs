namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
	using System;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.manager;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI定義 – 時間制限付き攻撃の開始と、終了時のアイテム放出。
	/// </summary>
	internal sealed class CAIHinode2 : CState<CVariableOwner, object> {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIHinode2();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CAIHinode2() {
			// 処理なし
		}

		#region CState<CVariableOwner,object> メンバ
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <remarks>
		/// 現在の状態が別の状態に変更されるときに実行されます。
		/// この処理が完了すると、指定された状態が現在の状態となります。
		/// </remarks>
		public override void setup(CVariableOwner entity, Object privateMembers) {
			var own = (CEnemy)entity.owner;
			CEntity nextEntity = EBossAI.pattern.getEntity(own);
			// The pattern entity is switched to reserved at once, then given the second-phase orb
			// state with a delay of 120, so the orb phase starts 120 counts later, not now.
			nextEntity.nextState = CAIList.reserved;
			nextEntity.commitNextState(false);
			nextEntity.nextState = OptionOrb.HinodeSecondPhaseState.instance;
			nextEntity.delayChangeState = 120;
			// The timer is set before it starts, so the time-limited attack begins from 30.
			CGauge.instance.timer = 30;
			CGauge.instance.startTimer();
			// Bomb tolerance stays off only while this state runs; teardown turns it back on.
			own.isTolerantBomb = false;
			EBossAI.move.getEntity(own).nextState = CAIList.reserved;
		}

		/// <summary>
		/// 状態更新登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき処理を記述します。</remarks>
		public override void update(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			// 処理なし
		}

		/// <summary>
		/// 描画登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき描画処理を記述します。</remarks>
		public override void draw(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			// 処理無し
		}

		/// <summary>
		/// 終期化処理
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="nextState">次の状態</param>
		/// <remarks>
		/// 現在の状態が別の状態に変更されるときに実行されます。
		/// この処理が完了すると、指定された状態が現在の状態となります。
		/// </remarks>
		public override void teardown(CVariableOwner entity, Object privateMembers, IState nextState) {
			var own = (CEnemy)entity.owner;
			// On leaving, one item is created with 32 at the boss, then nine with 24 in a ring
			// around it.
			CItemManager.instance.create(own.position, 32);
			int loop = 9;
			const int OFFSET = 10;
			var jewelStartVector = new Vector2(0, OFFSET);
			// Angle step is 2π / 9 ≈ 0.698 rad, which is 40 degrees, so the nine items are evenly
			// spaced.
			float magnitude = MathHelper.TwoPi / loop;
			for (int i = 0; i < loop; ++i) {
				var jewelVector = Vector2.Transform(jewelStartVector,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, magnitude * i));
				// Ring radius is OFFSET × (loop − 4) = 10 × 5 = 50, so changing loop changes both
				// the count and the ring size.
				var jewelPos = jewelVector * (loop - 4);
				CItemManager.instance.create(own.position + jewelPos, 24);
			}
			own.isTolerantBomb = true;
		}
		#endregion
	}
}
