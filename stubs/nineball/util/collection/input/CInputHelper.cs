// 作者のフレームワーク brarozo.nineball の代役（入力の読み取り）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.data.input;
using brarozo.nineball.entity.input;
using brarozo.nineball.entity.input.low;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace brarozo.nineball.util.collection.input
{
	/// <summary>デバイスの生の入力を持つもの。</summary>
	public sealed class CInputDevice<T> where T : CLowerInput
	{
		/// <summary>生の入力。デバイスがなければnull。</summary>
		public T lowerInput;

		/// <summary>仮想ボタンごとの割り当て。[0] は方向の種類。null なら読みません。</summary>
		public int[] assign;
	}

	/// <summary>
	/// キーボード・ゲームパッド・旧式ゲームパッドを割り当てに従って読み、仮想ボタンに反映します。
	/// </summary>
	public abstract class CInputHelper : ITask
	{
		private static readonly Keys[] arrows = { Keys.Up, Keys.Down, Keys.Left, Keys.Right };
		private static readonly Keys[] numPad = { Keys.NumPad8, Keys.NumPad2, Keys.NumPad4, Keys.NumPad6 };
		private static readonly Buttons[] padButtons = { 0, Buttons.Start, Buttons.Back, Buttons.BigButton, Buttons.A, Buttons.B,
			Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftTrigger, Buttons.RightTrigger };

		/// <summary>仮想ボタン。</summary>
		public readonly CInputCollection collection = new CInputEmptyAdapter();

		public readonly CInputDevice<CXNAInput<KeyboardState>> keyboard = new CInputDevice<CXNAInput<KeyboardState>>();
		public readonly CInputDevice<CXNAInput<GamePadState>> gamePad = new CInputDevice<CXNAInput<GamePadState>>();
		public readonly CInputDevice<CLegacyInput> legacy = new CInputDevice<CLegacyInput>();

		/// <summary>読み取るデバイス。</summary>
		public EDevice activeDevice = EDevice.keyboard | EDevice.GamePad;

		/// <summary>スティックの感度の取得元。initializeSensitivity で反映します。</summary>
		public Func<ControllerSensitivity> sensitivity = () => ControllerSensitivity.Medium;

		private float deadZone;

		protected CInputHelper()
		{
			keyboard.lowerInput = new CXNAInput<KeyboardState>(Keyboard.GetState, null);
			gamePad.lowerInput = new CXNAInput<GamePadState>(() => GamePad.GetState(PlayerIndex.One, GamePadDeadZone.None),
				(l, r) => GamePad.SetVibration(PlayerIndex.One, l, r));
			List<CLegacyInput> list = CLegacyInputCollection.instance.inputList;
			legacy.lowerInput = list.Count > 0 ? list[0] : new CLegacyInput(0);
			initializeSensitivity();
		}

		/// <summary>スティックの感度を不感帯に反映します。</summary>
		public void initializeSensitivity()
		{
			deadZone = 0.5f - 0.175f * (int)sensitivity();
		}

		private float dead(float v)
		{
			return System.Math.Abs(v) > deadZone ? v : 0f;
		}

		private static float axis(bool minus, bool plus)
		{
			return (plus ? 1f : 0f) - (minus ? 1f : 0f);
		}

		/// <summary>デバイスを読み、割り当てに従って仮想ボタンを更新します。</summary>
		public void update(GameTime gameTime)
		{
			CXNAInput<KeyboardState> kb = keyboard.lowerInput;
			CXNAInput<GamePadState> pad = gamePad.lowerInput;
			CLegacyInput joy = legacy.lowerInput;
			kb.update();
			pad.update();
			if (joy != null)
			{
				joy.update();
			}
			int[] ak = keyboard.assign, ap = gamePad.assign, al = legacy.assign;
			bool useKeyboard = ak != null && (activeDevice & EDevice.keyboard) != 0;
			bool usePad = ap != null && (activeDevice & EDevice.GamePad) != 0;
			bool useJoy = al != null && joy != null && (activeDevice & EDevice.legacy_gamepad) != 0;
			KeyboardState k = kb.nowInputState;
			GamePadState p = pad.nowInputState;
			JoystickState j = useJoy ? joy.nowInputState : default(JoystickState);
			Vector2 v = Vector2.Zero;
			if (useKeyboard)
			{
				// 方向: -2 テンキー、それ以外は矢印キー
				Keys[] d = ak[0] == -2 ? numPad : arrows;
				v += new Vector2(axis(k.IsKeyDown(d[2]), k.IsKeyDown(d[3])), axis(k.IsKeyDown(d[0]), k.IsKeyDown(d[1])));
			}
			if (usePad)
			{
				// 方向: -2 十字キー、-1 左スティック、+1 右スティック、それ以外は十字キーと左スティック
				Vector2 stick = ap[0] == 1 ? p.ThumbSticks.Right : p.ThumbSticks.Left;
				if (ap[0] != -2)
				{
					v += new Vector2(dead(stick.X), -dead(stick.Y));
				}
				if (ap[0] != -1 && ap[0] != 1)
				{
					v += new Vector2(axis(p.DPad.Left == ButtonState.Pressed, p.DPad.Right == ButtonState.Pressed),
						axis(p.DPad.Up == ButtonState.Pressed, p.DPad.Down == ButtonState.Pressed));
				}
			}
			if (useJoy)
			{
				// 方向: 負ならスティック (軸 0・1) とハット 0、0 以上ならその番号のハット
				if (al[0] < 0 && j.Axes.Length >= 2)
				{
					v += new Vector2(dead(j.Axes[0] / 32768f), dead(j.Axes[1] / 32768f));
				}
				int h = System.Math.Max(al[0], 0);
				if (h < j.Hats.Length)
				{
					JoystickHat hat = j.Hats[h];
					v += new Vector2(axis(hat.Left == ButtonState.Pressed, hat.Right == ButtonState.Pressed),
						axis(hat.Up == ButtonState.Pressed, hat.Down == ButtonState.Pressed));
				}
			}
			v = Vector2.Clamp(v, -Vector2.One, Vector2.One);
			collection.update(0, v != Vector2.Zero, new Vector3(v, 0f));
			for (int i = collection.buttonList.Count; --i > 0;)
			{
				bool down = useKeyboard && k.IsKeyDown((Keys)ak[i])
					|| usePad && ap[i] > 0 && ap[i] < padButtons.Length && p.IsButtonDown(padButtons[ap[i]])
					|| useJoy && al[i] >= 0 && al[i] < j.Buttons.Length && j.Buttons[al[i]] == ButtonState.Pressed;
				collection.update(i, down, Vector3.Zero);
			}
		}

		public void draw(GameTime gameTime) { }

		public void Dispose() { }
	}
}
