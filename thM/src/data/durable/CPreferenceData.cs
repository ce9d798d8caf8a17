/*
 * Holds every user preference the game keeps: display, timing, graphics, audio, difficulty and
 * input bindings, all as public fields of a serializable save-data type. The constructor runs
 * reset, so a new instance always starts with the defaults, and reset can be called again later to
 * restore them in place. ToString reads every field, including the first eight entries of each
 * assignment array, to build a multi-line report.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.data.input;
using brarozo.nineball.entity.audio;
using brarozo.nineball.util.caps;
using brarozo.nineball.util.resolution;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// 環境設定情報を格納するクラスです。
	/// </summary>
	[Serializable]
	public sealed class CPreferenceData : CSaveData<CPreferenceData>
	{
		/// <summary>
		/// 現在選択中の解像度
		/// </summary>
		public EResolution resolution;
		/// <summary>
		/// 全画面モードが有効かどうかを表す値
		/// </summary>
		public bool isEnabledFullScreen;
		/// <summary>
		/// BackBufferの書式
		/// </summary>
		public SurfaceFormat backBufferFormat;
		/// <summary>
		/// 垂直同期まで待つかどうか
		/// </summary>
		public bool isEnabledWaitVSync;
		/// <summary>
		/// 可変だった時間ステップを固定にするかどうかを示す値
		/// </summary>
		public bool isFixedTimeStep;
		/// <summary>
		/// フレームスキップ（一度のUpdateでスキップする数）
		/// </summary>
		public short frameSkip;
		/// <summary>
		/// アンチエイリアスが有効かどうかを表す値
		/// </summary>
		public bool isEnabledAntiAlias;
		/// <summary>
		/// PointSpriteが有効かどうかを表す値
		/// </summary>
		public bool isEnabledPointSprite;
		/// <summary>
		/// 背景を描画するかどうかを表す値
		/// </summary>
		public bool isEnabledBackground;
		/// <summary>
		/// 背景で霧効果を使用するかどうかを表す値
		/// </summary>
		public bool isEnabledFog;
		/// <summary>
		/// 音響機能が有効かどうかを表す値
		/// </summary>
		public bool isEnabledAudio;
		/// <summary>
		/// BGM音量
		/// </summary>
		public float volumeBGM;
		/// <summary>
		/// 効果音音量
		/// </summary>
		public float volumeSE;
		/// <summary>
		/// チュートリアルが有効かどうか
		/// </summary>
		public bool isEnabledTutorial;
		/// <summary>
		/// ライフの初期残数
		/// </summary>
		public short amountLife;
		/// <summary>
		/// ボムの初期残数
		/// </summary>
		public short amountBomb;
		/// <summary>
		/// コンティニューできる回数
		/// </summary>
		public short amountContinue;
		/// <summary>
		/// ゲームパッドの振動機能を有効にするかどうか
		/// </summary>
		public bool isEnabledForceFeedback;
		/// <summary>
		/// キーリピートが有効になるまでの時間
		/// </summary>
		public short keyRepeatDelay;
		/// <summary>
		/// キーリピートの間隔
		/// </summary>
		public short keyRepeatInterval;
		/// <summary>
		/// 入力デバイスの使用状態
		/// </summary>
		public EDevice activeDevice;
		/// <summary>
		/// ゲームパッド番号
		/// </summary>
		public PlayerIndex gamePadIndex;
		/// <summary>
		/// レガシィゲームパッドのGUID
		/// </summary>
		public Guid legacyPadGUID;
		/// <summary>
		/// スティック入力感度
		/// </summary>
		public ControllerSensitivity sensitivity;
		/// <summary>
		/// キーボードのキー アサイン配列
		/// </summary>
		public int[] assignKeyboard;
		/// <summary>
		/// ゲームパッドのボタン アサイン配列
		/// </summary>
		public int[] assignGamePad;
		/// <summary>
		/// レガシィゲームパッドのボタン アサイン配列
		/// </summary>
		public int[] assignLegacyGamePad;
		/// <summary>
		/// 環境設定情報を初期化します。
		/// </summary>
		public CPreferenceData() { reset(); }
		/// <summary>
		/// 設定値をデフォルト値にリセットします。
		/// </summary>
		public override void reset()
		{
			// Every field is overwritten here, so calling reset on a loaded instance throws away
			// all stored choices. A caller that needs the defaults kept must call save afterwards.
			resolution = EResolution.small;
			isEnabledFullScreen = false;
			backBufferFormat = SurfaceFormat.Bgr32;
			isEnabledWaitVSync = true;
			isFixedTimeStep = false;
			// ToString shows this default as "1/1".
			frameSkip = 1;
			isEnabledAntiAlias = false;
			isEnabledPointSprite = true;
			isEnabledBackground = true;
			isEnabledFog = true;
			isEnabledAudio = true;
			// Both volumes start at whatever SVolume.Zero converts to as a float.
			volumeBGM = (float)SVolume.Zero;
			volumeSE = (float)SVolume.Zero;
			isEnabledTutorial = false;
			// The player reads the life and bomb defaults when it is reset outside practice mode.
			amountLife = 3;
			amountBomb = 3;
			amountContinue = 9;
			isEnabledForceFeedback = false;
			keyRepeatDelay = 30;
			keyRepeatInterval = 5;
			// The three flags are combined with a bitwise OR, so keyboard, GamePad and legacy pad
			// input are all active by default.
			activeDevice = EDevice.keyboard |
				EDevice.GamePad | EDevice.legacy_gamepad;
			gamePadIndex = PlayerIndex.One;
			// Guid.Empty means no legacy pad has been stored.
			legacyPadGUID = Guid.Empty;
			sensitivity = ControllerSensitivity.Medium;
			// Each assignment array holds eight codes in the order ToString labels them: Move,
			// Shot, Bomb, Slow, Skip, Pause, Enter, Cancel. By default entries 6 and 7 repeat
			// entries 1 and 2, so Enter and Cancel share codes with Shot and Bomb.
			assignKeyboard = new int[]
			{
				-3,
				90,
				88,
				160,
				32,
				27,
				90,
				88
			};
			// Each reset allocates a new array, so any reference to the previous array still holds
			// the old values.
			assignGamePad = new int[]
			{
				13,
				4,
				6,
				11,
				5,
				1,
				4,
				5
			};
			// Uses the same eight-slot order as the keyboard and GamePad arrays.
			assignLegacyGamePad = new int[]
			{
				-1,
				0,
				1,
				2,
				3,
				4,
				0,
				1
			};
		}
		#region ToString
		/// <summary>
		/// 現在の CSaveData オブジェクトを表す文字列を返します。
		/// </summary>
		/// <returns>
		/// 現在の CSaveData オブジェクトを表す文字列。
		/// </returns>
		public override string ToString()
		{
			// Adds one labelled line per field, and each line ends in Environment.NewLine.
			string linefeed = Environment.NewLine;
			string s = "■セーブ データ情報" + linefeed;
			// The [TYPE] line shows whatever the base class ToString returns.
			s += string.Format("[TYPE]            : {0}", base.ToString()) + linefeed;
			s += string.Format("画面解像度        : {0}", resolution) + linefeed;
			s += string.Format("BackBuffer発色数  : {0}", backBufferFormat) + linefeed;
			// Boolean fields are formatted through the ToStringOX extension, not bool.ToString.
			s += string.Format("全画面モード      : {0}", isEnabledFullScreen.ToStringOX()) + linefeed;
			s += string.Format("垂直同期の待機    : {0}", isEnabledWaitVSync.ToStringOX()) + linefeed;
			s += string.Format("コマ落ち再生      : {0}", isFixedTimeStep.ToStringOX()) + linefeed;
			// The frame skip is printed as a fraction, so a value of 2 reads "1/2".
			s += string.Format("フレームスキップ  : 1/{0}", frameSkip) + linefeed;
			s += string.Format("アンチエイリアス  : {0}", isEnabledAntiAlias.ToStringOX()) + linefeed;
			s += string.Format("PointSprite       : {0}", isEnabledPointSprite.ToStringOX()) + linefeed;
			s += string.Format("3D背景描画        : {0}", isEnabledBackground.ToStringOX()) + linefeed;
			s += string.Format("3D背景霧効果      : {0}", isEnabledFog.ToStringOX()) + linefeed;
			s += string.Format("音響機能          : {0}", isEnabledAudio.ToStringOX()) + linefeed;
			s += string.Format("背景音楽音量      : {0}", volumeBGM) + linefeed;
			s += string.Format("効果音音量        : {0}", volumeSE) + linefeed;
			s += string.Format("チュートリアル    : {0}", isEnabledTutorial.ToStringOX()) + linefeed;
			s += string.Format("ライフ初期残数    : {0}", amountLife) + linefeed;
			s += string.Format("ボム初期残数      : {0}", amountBomb) + linefeed;
			s += string.Format("Continue可能数    : {0}", amountContinue) + linefeed;
			s += string.Format("GamePad振動制御   : {0}", isEnabledForceFeedback.ToStringOX()) + linefeed;
			s += string.Format("キー リピート遅延 : {0}", keyRepeatDelay) + linefeed;
			s += string.Format("キー リピート間隔 : {0}", keyRepeatInterval) + linefeed;
			s += string.Format("有効入力デバイス  : {0}", activeDevice) + linefeed;
			s += string.Format("ゲームパッド番号  : {0}", gamePadIndex) + linefeed;
			s += string.Format("レガシパッド番号  : {0}", legacyPadGUID) + linefeed;
			s += string.Format("アナログ入力感度  : {0}", sensitivity) + linefeed;
			// Indexes 0 to 7 are read directly. An assignment array with fewer than eight entries
			// makes this method throw IndexOutOfRangeException, and a null array makes it throw
			// NullReferenceException.
			s += string.Format("Keyboard(Move)    : {0}", assignKeyboard[0]) + linefeed;
			s += string.Format("Keyboard(Shot)    : {0}", assignKeyboard[1]) + linefeed;
			s += string.Format("Keyboard(Bomb)    : {0}", assignKeyboard[2]) + linefeed;
			s += string.Format("Keyboard(Slow)    : {0}", assignKeyboard[3]) + linefeed;
			s += string.Format("Keyboard(Skip)    : {0}", assignKeyboard[4]) + linefeed;
			s += string.Format("Keyboard(Pause)   : {0}", assignKeyboard[5]) + linefeed;
			s += string.Format("Keyboard(Enter)   : {0}", assignKeyboard[6]) + linefeed;
			s += string.Format("Keyboard(Cancel)  : {0}", assignKeyboard[7]) + linefeed;
			s += string.Format("GamePad(Move)     : {0}", assignGamePad[0]) + linefeed;
			s += string.Format("GamePad(Shot)     : {0}", assignGamePad[1]) + linefeed;
			s += string.Format("GamePad(Bomb)     : {0}", assignGamePad[2]) + linefeed;
			s += string.Format("GamePad(Slow)     : {0}", assignGamePad[3]) + linefeed;
			s += string.Format("GamePad(Skip)     : {0}", assignGamePad[4]) + linefeed;
			s += string.Format("GamePad(Pause)    : {0}", assignGamePad[5]) + linefeed;
			s += string.Format("GamePad(Enter)    : {0}", assignGamePad[6]) + linefeed;
			s += string.Format("GamePad(Cancel)   : {0}", assignGamePad[7]) + linefeed;
			s += string.Format("LegacyPad(Move)   : {0}", assignLegacyGamePad[0]) + linefeed;
			s += string.Format("LegacyPad(Shot)   : {0}", assignLegacyGamePad[1]) + linefeed;
			s += string.Format("LegacyPad(Bomb)   : {0}", assignLegacyGamePad[2]) + linefeed;
			s += string.Format("LegacyPad(Slow)   : {0}", assignLegacyGamePad[3]) + linefeed;
			s += string.Format("LegacyPad(Skip)   : {0}", assignLegacyGamePad[4]) + linefeed;
			s += string.Format("LegacyPad(Pause)  : {0}", assignLegacyGamePad[5]) + linefeed;
			s += string.Format("LegacyPad(Enter)  : {0}", assignLegacyGamePad[6]) + linefeed;
			s += string.Format("LegacyPad(Cancel) : {0}", assignLegacyGamePad[7]) + linefeed;
			return s;
		}
		#endregion
	}
}
