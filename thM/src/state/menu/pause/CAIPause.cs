/*
 * Pause menu: three entries, Resume, Retry and Quit, each leading to its CAIExecute state. The
 * cursor goes back to the first entry every time the state is entered.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.state.menu.pause.core;

namespace brarozo.thM.state.menu.pause
{
	/// <summary>
	/// 一時停止メニューのAI状態
	/// </summary>
	sealed class CAIPause : CAIBase
	{
		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIPause();

		private CAIPause() : base(new SData[] {
			new SData { caption = "Resume", description = "Return to the game.", next = CAIExecute.resume },
			new SData { caption = "Retry", description = "Start again from the beginning.", next = CAIExecute.retry },
			new SData { caption = "Quit", description = "Return to the title.", next = CAIExecute.abort } }) { }

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// Reset before base.setup, because the singleton keeps selected between openings; this
			// makes the menu always open on Resume.
			selected = 0;
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void update(CEntity entity, object privateMembers,
			GameTime gameTime)
		{
			// defaultUpdate runs ahead of base.update and is given CAIExecute.quickResume as an
			// extra target state.
			defaultUpdate(entity, CAIExecute.quickResume);
			base.update(entity, privateMembers, gameTime);
		}
	}
}
