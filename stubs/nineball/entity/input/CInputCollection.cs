// 作者のフレームワーク brarozo.nineball の代役（仮想ボタンの入力）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using brarozo.nineball.data.input;
using brarozo.nineball.entity.input.low;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace brarozo.nineball.entity.input
{
	/// <summary>
	/// 仮想ボタンの一覧。ボタン 0 は方向入力です。
	/// </summary>
	public abstract class CInputCollection
	{
		private readonly List<SInputInfo> buttons = new List<SInputInfo>();

		/// <summary>仮想ボタンの状態の一覧。</summary>
		public IList<SInputInfo> buttonList
		{
			get { return buttons; }
		}

		/// <summary>ボタンを count 個用意し、押されていない状態にします。</summary>
		public void setDefaultAssign(int count)
		{
			buttons.Clear();
			buttons.AddRange(new SInputInfo[count]);
		}

		/// <summary>ボタン index をこのフレームの入力で更新します。</summary>
		internal void update(int index, bool down, Vector3 velocity)
		{
			SInputInfo info = buttons[index];
			info.update(down, velocity);
			buttons[index] = info;
		}
	}

	/// <summary>
	/// 自らはデバイスを持たず、CInputHelper から入力を受け取るコレクション。
	/// </summary>
	public sealed class CInputEmptyAdapter : CInputCollection { }

	/// <summary>
	/// 接続されている旧式ゲームパッド（ジョイスティック）の一覧。
	/// </summary>
	public sealed class CLegacyInputCollection
	{
		public static readonly CLegacyInputCollection instance = new CLegacyInputCollection();

		/// <summary>起動時に接続されていたジョイスティック。</summary>
		public readonly List<CLegacyInput> inputList = new List<CLegacyInput>();

		private CLegacyInputCollection()
		{
			for (int i = 0; i <= Joystick.LastConnectedIndex; i++)
			{
				if (Joystick.GetCapabilities(i).IsConnected)
				{
					inputList.Add(new CLegacyInput(i));
				}
			}
		}
	}
}

namespace brarozo.nineball.entity.input.low
{
	/// <summary>
	/// 1つのデバイスの生の入力。振動の指示を受けます。
	/// </summary>
	public abstract class CLowerInput
	{
		private SForceData m_force;
		private int forceCounter = -1;

		/// <summary>振動。設定すると、その長さだけ振動します。</summary>
		public SForceData force
		{
			get { return m_force; }
			set { m_force = value; forceCounter = value.frames; }
		}

		/// <summary>振動させます。振動できないデバイスでは何もしません。</summary>
		protected virtual void vibrate(float left, float right) { }

		/// <summary>入力を読み直し、振動を進めます。</summary>
		internal virtual void update()
		{
			if (forceCounter >= 0)
			{
				bool on = forceCounter-- > 0;
				vibrate(on ? m_force.left : 0f, on ? m_force.right : 0f);
			}
		}
	}

	/// <summary>
	/// XNA (MonoGame) の入力状態（KeyboardState・GamePadState）。
	/// </summary>
	public sealed class CXNAInput<T> : CLowerInput where T : struct
	{
		private readonly Func<T> read;
		private readonly Action<float, float> vibrator;

		public T nowInputState { get; private set; }
		public T prevInputState { get; private set; }

		public CXNAInput(Func<T> read, Action<float, float> vibrator)
		{
			this.read = read;
			this.vibrator = vibrator;
		}

		protected override void vibrate(float left, float right)
		{
			if (vibrator != null)
			{
				vibrator(left, right);
			}
		}

		internal override void update()
		{
			prevInputState = nowInputState;
			nowInputState = read();
			base.update();
		}
	}

	/// <summary>
	/// 旧式ゲームパッド（DirectInput のジョイスティックに当たる MonoGame の Joystick）。
	/// </summary>
	public sealed class CLegacyInput : CLowerInput
	{
		private readonly int index;

		public JoystickState nowInputState { get; private set; }
		public JoystickState prevInputState { get; private set; }

		public CLegacyInput(int index)
		{
			this.index = index;
			nowInputState = prevInputState = Joystick.GetState(index);
		}

		internal override void update()
		{
			prevInputState = nowInputState;
			nowInputState = Joystick.GetState(index);
			base.update();
		}
	}

	public static class JoystickStateExtension
	{
		/// <summary>DirectInput と同じく、押されたボタンを 0x80 とするボタン配列を取得します。</summary>
		public static byte[] GetButtons(this JoystickState state)
		{
			return Array.ConvertAll(state.Buttons, b => b == ButtonState.Pressed ? (byte)0x80 : (byte)0);
		}
	}
}
