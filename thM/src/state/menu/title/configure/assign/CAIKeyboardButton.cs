/*
 * Key-assignment window that moves through its headings one at a time. Each newly pressed key is
 * stored in the assignment buffer, and the selection moves to the next heading. After the last
 * heading is reached, the window waits 100 frames, then commits the buffer, saves preferences and
 * returns to CAIInput. Opening the system guide rolls the buffer back and leaves instead.
 */
using System.Linq;
using brarozo.thM.state.scene;
using brarozo.thM.data;
using brarozo.thM.state.scene.title;
using brarozo.nineball.util.storage;
using Microsoft.Xna.Framework.Input;
using brarozo.thM.core;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity.input.low;

namespace brarozo.thM.state.menu.title.configure.assign
{
	/// <summary>
	/// キーボードボタン割り当てウィンドウの状態遷移です。
	/// </summary>
	internal sealed class CAIKeyboardButton : CAIConfigureBase
	{
		/// <summary>
		/// キーボード入力エンティティを取得・または設定します。
		/// </summary>
		private readonly CXNAInput<KeyboardState> input;

		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIKeyboardButton();

		/// <summary>
		/// The low-level keyboard input is captured once when the single instance is built.
		/// </summary>
		private CAIKeyboardButton() : base(assignData) { input = CInput.instance.keyboard.lowerInput; }

		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// Assignment always restarts at the first heading.
			selected = 0;
			reflesh();
			base.setup(entity, privateMembers);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
 			// Update is not left early here, so the rest of update still runs on the same frame.
 			if (CGuideWrapper.instance.IsVisible)
			{
				CAssignBuffer.rollback();
				CGame.se.play(EAudioIndex.cancel00.getAsset());
				entity.nextState = CAIInput.instance;
				remove(false);
			}
			// Keys are accepted while the selection is not on the last heading; heading i writes
			// buffer slot i+1, so slot 0 is never assigned.
			if (selected + 1 < headingList.Count)
			{
				// Keys down now but not on the previous frame, which are fresh presses only;
				// Except also drops duplicates.
				var newKeys = input.nowInputState.GetPressedKeys().Except(input.prevInputState.GetPressedKeys());
				foreach (Keys k in newKeys)
				{
					CAssignBuffer.assignKeyboard[selected + 1] = (int)k;
					CGame.se.play(EAudioIndex.ok00.getAsset());
					headingList[selected++].selected = false;
					headingList[selected].selected = true;
					reflesh();
					// On reaching the last heading the counter restarts, so the 100-frame wait
					// begins here.
					if (selected + 1 >= headingList.Count)
						entity.resetCounter();
					// Only one key is taken per frame, even when several are pressed at once.
					break;
				}
			}
			else if (entity.counter >= 100)
			{
				CGame.se.play(EAudioIndex.cancel00.getAsset());
				entity.nextState = CAIInput.instance;
				remove(false);
				// The buffer is committed before the preferences are saved.
				CAssignBuffer.commit();
				CGame.preferenceData.save();
			}
			mgrMenuTask.update(gameTime);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		protected override void onEnter(CEntity entity)
		{
		}
		/// <summary>
		/// 表示を更新します。
		/// </summary>
		private void reflesh()
		{
			int[] assign = CAssignBuffer.assignKeyboard;
			// i runs from Length-1 down to 1 and skips slot 0; label i-1 shows slot i, so a length
			// of 5 fills labels 3 to 0.
			for (int i = assign.Length; --i > 0;)
				values[i - 1].text = ((Keys)assign[i]).ToString();
		}
	}
}
