namespace brarozo.thM.state.chr.enemy.move.boss.hinode.ai1 {
	using System;
	using System.Collections.Generic;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.chr.enemy.anime;
	using brarozo.thM.state.utils;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI定義 – 移動1。
	/// </summary>
	internal sealed class TwinEnemyGunState : CState<CVariableOwner, object> {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new TwinEnemyGunState();

		/// <summary>
		/// 移動間隔
		/// </summary>
		private const int LIMIT = 120;

		/// <summary>
		/// 斉射データ
		/// </summary>
		private readonly List<GunPortBulletEvent> bulletGroup = GunPortDefinition.BULLET["hinode_01s"];

		/// <summary>
		/// 敵: 尾
		/// </summary>
		private CEnemy enemy_oral;

		/// <summary>
		/// 敵: 角
		/// </summary>
		private CEnemy enemy_coral;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private TwinEnemyGunState() {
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
			// Both counters restart so the decay steps in update count from this setup.
			entity.resetCounter();
			own.resetCounter();
			// Decay starts at 3 × DACAY_RATE, rises to 4× at count 240 and to 6× at 480.
			own.decay = 3 * CStateHinode.DACAY_RATE;
			Vector2 pos = own.homePosition;
			// Both parts spawn at the boss home position and move apart in mirror image, at (+5,
			// +4) and (−5, +4).
			enemy_oral = CEnemyManager.enemy.create(zako.ex.CAIEX.EX_ORAL01, CStateBoss.oral, pos);
			enemy_oral.velocity = new Vector2(+5, +4);
			enemy_oral.parent = own;
			enemy_oral.linkDamageDecay = 1;
			enemy_coral = CEnemyManager.enemy.create(zako.ex.CAIEX.EX_CORAL01, CStateBoss.coral, pos);
			enemy_coral.velocity = new Vector2(-5, +4);
			enemy_coral.parent = own;
			enemy_coral.linkDamageDecay = 1;
			own.moveSlowdown(own.homePosition, 30);
		}

		/// <summary>
		/// 状態更新登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき処理を記述します。</remarks>
		public override void update(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			var own = (CEnemy)entity.owner;
			// Bullet events from the hinode_01s table are checked every frame, before the decay
			// steps.
			GunPortUtils.occurGunPortBulletEvent(own, bulletGroup);
			int counter = own.counter;
			// The cases match exact counts, LIMIT × 2 = 240 and LIMIT × 4 = 480, so each step
			// happens once.
			switch (counter) {
				case LIMIT * 2:
					own.decay = 4 * CStateHinode.DACAY_RATE;
					break;
				case LIMIT * 4:
					own.decay = 6 * CStateHinode.DACAY_RATE;
					break;
			}
		}

		/// <summary>
		/// 描画登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき描画処理を記述します。</remarks>
		public override void draw(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			// 無し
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
			// The parts live in fields of the shared instance, so teardown kills the pair from the
			// latest setup and needs setup to have run first.
			enemy_oral.kill();
			enemy_coral.kill();
			var own = (CEnemy)entity.owner;
			// This same state is queued again with a delay of 60, and patternCount rises by one
			// each time it ends.
			entity.nextState = this;
			entity.delayChangeState = 60;
			own.patternCount++;
			EBossAI.move.getEntity(own).nextState = CAIList.reserved;
		}
		#endregion
	}
}
