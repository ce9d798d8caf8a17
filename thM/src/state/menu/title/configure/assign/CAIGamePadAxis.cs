/*
 * Menu step that picks which game pad control moves the player. Each of the four entries maps by
 * position to a value in axisList, and confirming stores that value in
 * CAssignBuffer.assignGamePad[0]. Every entry then leads on to CAIGamePadButton.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.title.configure.assign {

	/// <summary>
	///   ゲームパッドでのボタン割当変更AIステート実装です。
	/// </summary>
	/// <remarks>
	///   シングルトン+コンポジットです。
	/// </remarks>
	internal sealed class CAIGamePadAxis : CAIStateBase {

		// 変数 -----

		/// <summary>axis配列です。</summary>
		private readonly int[] axisList = {
			-2, -1, +1, +2
		};

		// フィールド -----

		/// <summary>インスタンスを取得します。</summary>
		public static readonly IState<CEntity, object> instance =
			new CAIGamePadAxis();

		/// <summary>
		/// The order of these entries must match axisList: D-pad pairs with -2, left stick with -1,
		/// right stick with +1, and D-pad plus stick with +2.
		/// </summary>
		private CAIGamePadAxis() : base(new SData[] {
			new SData { caption = "D-pad", description = "Move with the D-pad.", next = CAIGamePadButton.instance },
			new SData { caption = "Left stick", description = "Move with the left stick.", next = CAIGamePadButton.instance },
			new SData { caption = "Right stick", description = "Move with the right stick.", next = CAIGamePadButton.instance },
			new SData { caption = "D-pad + Stick", description = "Move with the D-pad or the left stick.", next = CAIGamePadButton.instance } }) { }

		// メソッド -----

		/// <summary>
		///   初期化しステートを成立させます。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		public override void setup(CEntity entity, object privateMembers) {
			// The cursor opens on the entry whose value matches the stored setting; for example, a
			// stored +1 selects "Right stick". The cursor is set before base.setup runs.
			int old = CAssignBuffer.assignGamePad[0];
			selected = CMisc.FindLastIndex(axisList, v => v == old);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 更新処理を実装します。
		/// </summary>
		/// <param name="entity">実体エンティティ。</param>
		/// <param name="privateMembers">privateメンバ変数。</param>
		/// <param name="gameTime">現在のシーンの時間情報。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
			// The setting is written only on a confirm, that is a positive result. For example,
			// confirming "Left stick" stores -1. base.update still runs on every frame.
			if (defaultUpdate(entity, CAIInput.instance) > 0) {
				CAssignBuffer.assignGamePad[0] = axisList[selected];
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
