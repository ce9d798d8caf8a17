/*
 * Startup step that restores settings and records. Setup logs, loads the preference and result
 * files, and clears the reset flag. From frame 3 on, update latches a reset request from the Pause
 * key or a right-stick press. When the storage device is ready, it applies a pending reset and
 * saves. It then hands both helpers to CGame and moves on to CAIInput.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.Properties;
using brarozo.nineball.util.storage;
using brarozo.nineball.util;
using Microsoft.Xna.Framework.Input;
using brarozo.thM.core;

namespace brarozo.thM.state.scene.initialize
{
	/// <summary>
	/// 設定値を復元するAIです。
	/// </summary>
	internal sealed class CAIDeserialize : CState<CEntity, object>
	{
		/// <summary>
		/// 単一インスタンスを得ます。
		/// </summary>
		public static readonly IState instance = new CAIDeserialize();
		/// <summary>
		/// 圧縮を行うかどうかを指定します。
		/// </summary>
		private const bool COMPRESS = true;
		/// <summary>
		/// 開始ログの出力を指定します。
		/// </summary>
		private const string begin = "設定・実績データの読み込み開始...";
		/// <summary>
		/// 完了ログの出力を指定します。
		/// </summary>
		private const string final = "設定・実績データの読み込み完了。";
		/// <summary>
		/// 設定ファイルを取得します。
		/// </summary>
		private readonly CSerializeHelper<data.durable.CPreferenceData> preference =
			new CSerializeHelper<data.durable.CPreferenceData>(CGame.name, Resources.FILE_PREFERENCE, COMPRESS);
		/// <summary>
		/// 実績ファイルを取得します。
		/// </summary>
		private readonly CSerializeHelper<data.durable.CResultData> result =
			new CSerializeHelper<data.durable.CResultData>(CGame.name, Resources.FILE_RESULT, COMPRESS);
		/// <summary>
		/// リセットが押されているかどうかを取得・設定します。
		/// </summary>
		private bool reset = false;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIDeserialize()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void setup(CEntity entity, object privateMembers)
		{
			CLogger.add(begin);
			preference.load();
			result.load();
			entity.resetCounter();
			reset = false;
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// The first three frames, counters 0 to 2, are skipped before any input is read.
			if (entity.counter <= 2) return;
			GamePadState pad = GamePad.GetState(PlayerIndex.One);
			// The flag is latched: once true it stays true until the next setup.
			reset = reset || Keyboard.GetState().IsKeyDown(Keys.Pause) ||
				(pad.IsConnected && (pad.Buttons.RightStick == ButtonState.Pressed));
			// With the guide hidden the state exits this frame whether or not the device is ready,
			// and a ready device forces an exit either way.
			bool isExit = !CGuideWrapper.instance.IsVisible;
			if (CIOInfo.instance.deviceReady)
			{
				if (reset)
				{
					// A reset is applied and saved only on a frame where the device is ready.
					preference.data.reset();
					preference.save();
				}
				isExit = true;
			}
			if (isExit)
			{
				// The helper objects themselves are stored, not just their data.
				CGame.preferenceData = preference;
				CGame.resultData = result;
				CLogger.add(preference);
				entity.nextState = CAIInput.instance;
			}
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void draw(CEntity entity, object privateMembers, GameTime gameTime)
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="nextState">次のステート。</param>
		public override void teardown(CEntity entity, object privateMembers, IState nextState)
		{
			// Teardown logs completion, whatever the next state is.
			CLogger.add(final);
		}
	}
}
