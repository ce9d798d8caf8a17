// 作者のフレームワーク brarozo.nineball の代役（入力情報）。ゲームの呼び出し方から書いたもの。
using System;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.data.input
{
	/// <summary>
	/// 1つの仮想ボタン（または方向入力）の状態。リプレイに XML で保存できるよう公開フィールドで持ちます。
	/// </summary>
	[Serializable]
	public struct SInputInfo
	{
		/// <summary>このフレームで押されたかどうか。</summary>
		public bool push;

		/// <summary>押されているかどうか（押されたフレームを含む）。</summary>
		public bool pressZ;

		/// <summary>このフレームで離されたかどうか。</summary>
		public bool release;

		/// <summary>押され続けているフレーム数（押されたフレームが 1）。</summary>
		public int pressCount;

		/// <summary>方向入力 (-1～1、X 右・Y 下が正)。</summary>
		public Vector3 velocity;

		/// <summary>キーリピート付きの押下判定。押された瞬間と、delay フレーム後から interval ごとに真です。</summary>
		public bool pushLoop(int delay, int interval)
		{
			return push || pressCount > delay && (pressCount - 1 - delay) % interval == 0;
		}

		/// <summary>pressZ と同じく押されたフレームから数えるキーリピート判定です。</summary>
		public bool pushLoopZ(int delay, int interval)
		{
			return pressZ && pushLoop(delay, interval);
		}

		/// <summary>このフレームの入力で更新します。方向が変わったら押し直しとみなします。</summary>
		internal void update(bool down, Vector3 v)
		{
			bool turned = Math.Sign(v.X) != Math.Sign(velocity.X) || Math.Sign(v.Y) != Math.Sign(velocity.Y);
			release = pressZ && !down;
			pressZ = down;
			pressCount = !down ? 0 : turned ? 1 : pressCount + 1;
			push = pressCount == 1;
			velocity = v;
		}
	}

	/// <summary>入力デバイス。</summary>
	[Flags]
	public enum EDevice
	{
		keyboard = 1, GamePad = 2, legacy_gamepad = 4,
	}

	/// <summary>ゲームパッドのボタン（UP は押されていないこと）。</summary>
	public enum EGamePadButtons
	{
		UP, START, BACK, BIGBUTTON, A, B, X, Y, LEFT_SHOULDER, RIGHT_SHOULDER, LEFT_TRIGGER, RIGHT_TRIGGER,
	}

	/// <summary>振動の強さ (0～1) と長さ（フレーム数）。</summary>
	[Serializable]
	public struct SForceData
	{
		public float left, right;
		public int frames;

		public SForceData(float left, float right, int frames)
		{
			this.left = left;
			this.right = right;
			this.frames = frames;
		}
	}

	/// <summary>振動の定型。</summary>
	public enum EForcePreset { one, grazeBonus, centerFixed }
}

namespace brarozo.nineball.entity
{
	using brarozo.nineball.data.input;

	/// <summary>振動の定型の拡張メソッド（呼び出し側はみな entity を使っている）。</summary>
	public static class EForcePresetExtension
	{
		private static readonly SForceData[] presets =
			{ new SForceData(1f, 1f, 30), new SForceData(0f, 0.3f, 4), new SForceData(0.8f, 0.8f, 60) };

		/// <summary>定型の振動を取得します。</summary>
		public static SForceData getPresetData(this EForcePreset preset)
		{
			return presets[(int)preset];
		}
	}
}
