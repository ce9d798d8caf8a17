/*
 * Runs the title screen's main menu with five entries, Start, Extra Start, Practice Start, Option
 * and Quit, each paired with its next menu state. setup locks Extra Start unless
 * CReleaseData.allowExtra is set. update turns input into a cursor jump or a choice. teardown
 * picks stage 7 when Extra Start is selected and stage 1 otherwise.
 */
namespace brarozo.thM.state.menu.title
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.menu.core;
	using brarozo.thM.state.scene.title;
	using brarozo.thM.state.stage;
	using Microsoft.Xna.Framework.Input;

	/// <summary>
	/// ステートメインメニュー
	/// </summary>
	internal sealed class CAIStateMain : CAIStateBase
	{
		/// <summary>
		/// エキストラが選択されているかを取得します。
		/// </summary>
		public bool extra { get { return selected == 1; } }

		/// <summary>
		/// Practice Start is the entry at index 2.
		/// </summary>
		public bool practice { get { return selected == 2; } }

		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly CAIStateMain instance = new CAIStateMain();

		/// <summary>項目を設定します。</summary>
		private CAIStateMain() : base(new SData[] {
			new SData { caption = "Start", description = "Start the game from stage 1.", next = game.CAIStateSelectDifficulty.main },
			new SData { caption = "Extra Start", description = "Challenge the extra stage.", next = game.CAISelectPlayer.instance },
			new SData { caption = "Practice Start", description = "Practice a stage you have reached.", next = game.CAIStateSelectStage.instance },
			new SData { caption = "Option", description = "Change the settings.", next = configure.CAIConfigureRoot.instance },
			new SData { caption = "Quit", description = "Quit the game.", next = core.CAIStateExecute.quitApplication } }) { }

		/// <summary>開始</summary>
		public override void setup(CEntity entity, object privateMembers)
		{
			// 明度下げ
			CSceneTitle.bright = 0.8f;
			// Removing first drops any lock left by an earlier setup, so the lock always matches
			// the current allowExtra.
			locked.Remove(1);
			if(!CReleaseData.allowExtra) {
				locked.Add(1);
			}
			base.setup(entity, privateMembers);
		}

		/// <summary>更新</summary>
		public override void update(
			CEntity entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			int input = checkInput();
			// Negative input jumps the cursor to Quit with the select sound. If Quit is already
			// selected, it counts as confirming, so two such presses in a row quit.
			if(input < 0) {
				int count = headingList.Count;
				if(selected == count - 1) {
					input = 1;
				} else {
					CGame.se.play(seSelectAssetName);
					headingList[selected].selected = false;
					selected = count - 1;
					headingList[selected].selected = true;
				}
			}
			if(input > 0) {
				if(extra) {
					// Choosing Extra Start sets the difficulty to extra before the next state is
					// entered.
					CVolatileData.difficulty = EDifficulty.extra;
				}
				CGame.se.play(seEnterAssetName);
                entity.nextState = nextStateList[selected];
			}
			base.update(entity, privateMembers, gameTime);
		}

		public override void teardown(CEntity entity, object privateMembers, IState nextState)
		{
			remove(true);
			// Reads the selection as it stands when the menu closes, so it matches the entry that
			// was confirmed.
			CStageManager.instance.nextState =
				extra ? (IState)CStage7.instance : CStage1.instance;
            base.teardown(entity, privateMembers, nextState);
		}
	}
}
