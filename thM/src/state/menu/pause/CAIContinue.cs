/*
 * Continue prompt shown when lives run out, offering to continue or give up. It is built on the
 * pause menu base, which dims the field.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.state.menu.pause.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.pause
{
	/// <summary>
	/// 残機が尽きた時にコンティニューするかを尋ねるメニューです。
	/// </summary>
	sealed class CAIContinue : CAIBase
	{
		/// <summary>
		/// シングルトンインスタンス。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIContinue();

		private CAIContinue() : base(new SData[] {
			new SData { caption = "Continue", description = "Continue with the score kept; its last digit counts continues.", next = CAIExecute.resumeContinue },
			new SData { caption = "Give up", description = "Return to the title.", next = CAIExecute.abort } }) { }

		public override void setup(CEntity entity, object privateMembers)
		{
			// Reset on each entry, so the cursor starts on Continue.
			selected = 0;
			base.setup(entity, privateMembers);
		}

		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// Menu input is handled with resumeContinue as the target. Then the base class updates
			// the fade and the items.
			defaultUpdate(entity, CAIExecute.resumeContinue);
			base.update(entity, privateMembers, gameTime);
		}
	}
}
