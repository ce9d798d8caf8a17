namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern10 {
	using System;
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.enemy.move.boss.genya.common;
	using brarozo.thM.state.chr.shot;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 一定時間後に回転を止めて直進する弾。
	/// </summary>
	internal sealed class CAIShot : CState<CShot, object>, ISplitable {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CShot, object> instance = new CAIShot();

		/// <summary>
		/// 弾移動AI
		/// </summary>
		private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CAIShot() {
			// 処理無し
		}

		#region CState<CShot,object> メンバ

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="entity">対象となる弾</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		public override void setup(CShot entity, Object privateMembers) {
			// Every phase goes to the shared enemy shot AI; this class only adds stopping the turn
			// and the split answer.
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態更新登録
		/// </summary>
		/// <param name="entity">対象となる弾</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		public override void update(CShot entity, Object privateMembers, GameTime gameTime) {
			adaptee.update(entity, privateMembers, gameTime);

			// Checked after the default update, and by equality, so it fires once, on the frame
			// the counter reads 30; from then on angular stays zero and the shot flies straight.
			if (entity.counter == 30) {
				entity.angular = 0;
			}
		}

		/// <summary>
		/// 描画登録
		/// </summary>
		/// <param name="entity">対象となる弾</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		public override void draw(CShot entity, Object privateMembers, GameTime gameTime) {
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 終期化処理
		/// </summary>
		/// <param name="entity">対象となる弾</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown(CShot entity, Object privateMembers, IState nextState) {
			adaptee.teardown(entity, privateMembers, nextState);
		}
		#endregion

		#region ISplitable メンバ
		/// <summary>
		/// 条件を満たしたかどうか判定し、処理を行います。
		/// </summary>
		/// <param name="shot">このインタフェースを実装している弾</param>
		/// <returns>処理が行われたかどうか</returns>
		public bool onSplit(CShot shot) {
			// Always reports the split condition as met and does nothing else to the shot.
			return true;
		}

		#endregion
	}
}
