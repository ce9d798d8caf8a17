using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.core
{
	/// <summary>
	/// 選択項目ページへの切替状態を表すステートです。
	/// </summary>
	internal sealed class CAIStateTurn : CAIStateBase
	{
		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIStateTurn();

		/// <summary>
		/// This state has no selectable items.
		/// </summary>
		private CAIStateTurn() : base(new SData[0]) { }

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CEntity entity, object privateMembers) { }

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(
			CEntity entity, object privateMembers, GameTime gameTime)
		{
			// The state lasts only one update and then hands control back to the previous state.
			entity.nextState = entity.previousState;
			base.update(entity, privateMembers, gameTime);
		}
	}
}
