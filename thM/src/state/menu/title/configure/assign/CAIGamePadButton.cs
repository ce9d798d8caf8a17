/*
 * Gamepad button assignment screen: each frame it compares the current and previous raw pad
 * states. The first detector that reports a fresh press writes that button into
 * CAssignBuffer.assignGamePad for the highlighted heading, moves the highlight down and refreshes
 * the labels. Once the last heading is reached, the counter restarts, and 100 frames later the
 * buffer is committed, preferences are saved and control returns to CAIInput. Opening the system
 * guide rolls the buffer back and returns there instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.input.low;
using brarozo.nineball.state;
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data;

namespace brarozo.thM.state.menu.title.configure.assign
{
	/// <summary>
	/// 操作割り当てにかかわるゲームパッドボタンの状態
	/// </summary>
	sealed class CAIGamePadButton : CAIConfigureBase
	{
		readonly CXNAInput<GamePadState> input;
		/// <summary>
		/// Filled per instance from the static detectors below. Static initializers run in text
		/// order, and instance is declared after the detectors, so this keeps every entry non-null.
		/// </summary>
		readonly System.Func<GamePadState, GamePadState, EGamePadButtons>[]
			detector = { detectStart, detectBack, detectBigButton, detectA, detectB, detectX,
				detectY, detectLeftShoulder, detectRightShoulder, detectLeftTrigger, detectRightTrigger };
		// 割り当て検知用の関数群 /////////////////////////////////////////////

		#region 割り当て検知用の関数群

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectStart =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.Start == p.Buttons.Start || n.Buttons.Start !=
		ButtonState.Pressed ? EGamePadButtons.UP : EGamePadButtons.START);

		/// <summary>
		/// Each button detector yields its button only on a press edge. It returns UP when the
		/// button is unchanged since the last frame or is not pressed now, so holding or releasing
		/// gives UP.
		/// </summary>
		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectBack =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.Back == p.Buttons.Back || n.Buttons.Back !=
		ButtonState.Pressed ? EGamePadButtons.UP : EGamePadButtons.BACK);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectBigButton =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.BigButton == p.Buttons.BigButton || n.Buttons.BigButton !=
		ButtonState.Pressed ? EGamePadButtons.UP : EGamePadButtons.BIGBUTTON);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectA =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.A == p.Buttons.A || n.Buttons.A != ButtonState.Pressed ?
		EGamePadButtons.UP : EGamePadButtons.A);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectB =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.B == p.Buttons.B || n.Buttons.B != ButtonState.Pressed ?
		EGamePadButtons.UP : EGamePadButtons.B);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectX =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.X == p.Buttons.X || n.Buttons.X != ButtonState.Pressed ?
		EGamePadButtons.UP : EGamePadButtons.X);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectY =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.Y == p.Buttons.Y || n.Buttons.Y != ButtonState.Pressed ?
		EGamePadButtons.UP : EGamePadButtons.Y);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectLeftShoulder =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.LeftShoulder == p.Buttons.LeftShoulder || n.Buttons.LeftShoulder
		!= ButtonState.Pressed ? EGamePadButtons.UP : EGamePadButtons.LEFT_SHOULDER);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectRightShoulder =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>(
		(n, p) => n.Buttons.RightShoulder == p.Buttons.RightShoulder || n.Buttons.RightShoulder
		!= ButtonState.Pressed ? EGamePadButtons.UP : EGamePadButtons.RIGHT_SHOULDER);

		/// <summary>
		/// Triggers count as pressed when they cross 0.8 upward: a previous value of 0.5 and a
		/// current value of 0.9 give LEFT_TRIGGER, while 0.9 then 1.0 gives UP.
		/// </summary>
		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectLeftTrigger =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>((n, p) =>
				n.Triggers.Left >= 0.8f && p.Triggers.Left < 0.8f ?
					EGamePadButtons.LEFT_TRIGGER : EGamePadButtons.UP);

		static readonly System.Func<GamePadState, GamePadState, EGamePadButtons> detectRightTrigger =
			new System.Func<GamePadState, GamePadState, EGamePadButtons>((n, p) =>
				n.Triggers.Right >= 0.8f && p.Triggers.Right < 0.8f ?
					EGamePadButtons.RIGHT_TRIGGER : EGamePadButtons.UP);

		// 割り当て検知用の関数群 /////////////////////////////////////////////

		#endregion

		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIGamePadButton();

		/// <summary>
		/// The low-level gamepad input is fetched once, when the singleton is built.
		/// </summary>
		private CAIGamePadButton() : base(assignData) { input = CInput.instance.gamePad.lowerInput; }

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート データ</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// Restarts at the first heading and redraws the labels from the buffer before the base
			// setup runs.
			selected = 0;
			reflesh();
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート データ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// Opening the guide discards the unsaved assignments and goes back to the input menu.
			if(CGuideWrapper.instance.IsVisible)
			{
				CAssignBuffer.rollback();
				CGame.se.play(EAudioIndex.cancel00.getAsset());
				entity.nextState = CAIInput.instance;
				remove(false);
			}
			// Assignment continues while a heading follows the selected one. Buffer slot selected
			// + 1 belongs to the selected heading, and slot 0 is never written here.
			if(selected + 1 < headingList.Count)
			{
				GamePadState n = input.nowInputState, p = input.prevInputState;
				if(n != p)
				{
					// Scans from the last detector, so the right trigger is tested first. If
					// several buttons are newly pressed on the same frame, the one latest in the
					// array is assigned and the loop stops.
					for(int cntr = detector.Length; --cntr >= 0;)
					{
						EGamePadButtons button = detector[cntr](n, p);
						if(button != EGamePadButtons.UP)
						{
							CAssignBuffer.assignGamePad[selected + 1] = (int)button;
							CGame.se.play(EAudioIndex.ok00.getAsset());
							// Moves the highlight: with selected at 0, slot 1 receives the button,
							// heading 0 is cleared and heading 1 is set.
							headingList[selected++].selected = false;
							headingList[selected].selected = true;
							reflesh();
							// Reaching the last heading restarts the counter for the 100-frame
							// wait in the else branch.
							if(selected + 1 >= headingList.Count)
								entity.resetCounter();
							break;
						}
					}
				}
			}
			else if(entity.counter >= 100)
			{
				// After the wait, the assignments are committed, preferences are saved and control
				// returns to the input menu.
				CGame.se.play(EAudioIndex.cancel00.getAsset());
				entity.nextState = CAIInput.instance;
				remove(false);
				CAssignBuffer.commit();
				CGame.preferenceData.save();
			}
			// Menu tasks update on every frame, whichever branch ran.
			mgrMenuTask.update(gameTime);
		}

		/// <summary>
		/// 状態侵入時の処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		protected override void onEnter(CEntity entity)
		{
		}

		/// <summary>
		/// 画面を更新します。
		/// </summary>
		private void reflesh()
		{
			// The loop stops before index 0, and buffer slot cntr is shown in values[cntr - 1];
			// with 12 slots, slots 11 to 1 fill values 10 to 0.
			int[] keys = CAssignBuffer.assignGamePad;
			for(int cntr = keys.Length; --cntr > 0;)
				values[cntr - 1].text = ((EGamePadButtons)keys[cntr]).ToString();
		}
	}
}
