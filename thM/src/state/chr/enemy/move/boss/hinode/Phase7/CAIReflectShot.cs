namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Phase7 {
	using System;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.shot;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI弾 – 画面端で反射。
	/// </summary>
	internal sealed class CAIReflectShot : CState<CShot, object> {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CShot, object> instance = new CAIReflectShot();

		/// <summary>
		/// 左右方向の判定領域
		/// </summary>
		private readonly Rectangle fieldHorizontal;

		/// <summary>
		/// 上下方向の判定領域
		/// </summary>
		private readonly Rectangle fieldVertical;

		/// <summary>
		/// 弾移動AI
		/// </summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CAIReflectShot() {
			// fieldArea is read once, when the singleton is built, so later changes to it are not
			// seen.
			Rectangle fieldRect = CFrame.instance.fieldArea;

			fieldHorizontal = fieldRect;
			// Widening by 32768 on X means fieldHorizontal only tests the Y range; fieldVertical,
			// widened on Y, only tests X. Each therefore tells which edge was crossed.
			fieldHorizontal.Inflate(32768, 0);

			fieldVertical = fieldRect;
			fieldVertical.Inflate(0, 32768);
		}

		#region CState<CShot,object> メンバ
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="entity">対象となる弾</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		public override void setup(CShot entity, Object privateMembers) {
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
			// Tested after the default move, on the integer point of the new position.
			var pos = entity.position.toPoint();
			if (!fieldHorizontal.Contains(pos) || !fieldVertical.Contains(pos)) {
				Vector2 velocity = entity.velocity;
				// Leaving the X range flips the X velocity and leaving the Y range flips Y; at a
				// corner both flip.
				velocity.X *= !fieldVertical.Contains(pos) ? -1 : 1;
				velocity.Y *= !fieldHorizontal.Contains(pos) ? -1 : 1;
				entity.velocity = velocity;
				// The next state becomes the plain shot AI, so this class reflects a shot only
				// once. A next state already set by someone else is kept.
				if (entity.nextState == null) {
					entity.nextState = adaptee;
				}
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
	}
}
