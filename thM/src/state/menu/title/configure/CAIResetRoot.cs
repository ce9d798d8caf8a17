/*
 * Shows a two-entry reset menu whose entries lead to the settings-only or the full reset
 * confirmation, using the shared menu logic of CAIStateBase.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.title.configure
{
	/// <summary>
	/// リセット選択状態を表すステートです。
	/// </summary>
	internal sealed class CAIResetRoot : CAIStateBase
	{
		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIResetRoot();

		private CAIResetRoot() : base(new SData[] {
			new SData { caption = "Reset Settings", description = "Reset the settings to the defaults.", next = CAIResetConfirm.configure },
			new SData { caption = "Reset All", description = "Reset all data to the defaults.", next = CAIResetConfirm.all } }) { }

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// The cursor is set to the first entry before base setup, so every entry into this
			// menu starts on Reset Settings.
			selected = 0;
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(
			CEntity entity, object privateMembers, GameTime gameTime)
		{
			// defaultUpdate is given CAIConfigureRoot.instance as its state argument and runs
			// before base.update each frame.
			defaultUpdate(entity, CAIConfigureRoot.instance);
			base.update(entity, privateMembers, gameTime);
		}
	}
}
