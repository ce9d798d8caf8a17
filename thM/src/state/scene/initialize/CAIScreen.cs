/*
 * Initialization step that hands over to CAIComponents. initialize applies the saved display
 * preferences to the graphics device: timing, full-screen, vsync, buffer formats, size and
 * multisampling. It then calls ApplyChanges and builds the sprite manager that the rest of the
 * game reaches through CGame.sprite. It also sets a letterbox resolution, stops the loop from
 * sleeping while inactive and registers a drawable component that draws last. initializeViewport
 * then shrinks the device viewport to the letterboxed area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.entity.component;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.resolution;
using brarozo.thM.core;
using brarozo.thM.data.durable;

namespace brarozo.thM.state.scene.initialize {
	/// <summary>
	/// <see cref="CStateScene0"/>専用のAIです。
	/// </summary>
	internal sealed class CAIScreen : CAIBase {
		//=============================================================================
		// 静的な内容。
		public static readonly IState instance = new CAIScreen();
		//=============================================================================
		// コンストラクタ／デストラクタ。
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CAIScreen() : base("画面表示の初期化") { }
		//=============================================================================
		// public関数。
		/// <summary>
		/// 次に実行する状態AIです。
		/// </summary>
		public override IState nextState {
			get { return CAIComponents.instance; }
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// 各種初期化処理はここに書いてください。
		/// </summary>
		public override void initialize() {
			CGame game = CGame.instance;
			CPreferenceData preferenceData = CGame.preferenceData.data;
			EResolution resolution = preferenceData.resolution;
			Point screen = resolution.getXY();
			GraphicsDeviceManager deviceManager = game.graphicDeviceManager;
			game.IsMouseVisible = true;

			// ユーザーが選択した解像度を設定します。
			game.IsFixedTimeStep = preferenceData.isFixedTimeStep;
			// フルスクリーンとVSyncの設定。
			deviceManager.IsFullScreen = preferenceData.isEnabledFullScreen;
			deviceManager.SynchronizeWithVerticalRetrace = preferenceData.isEnabledWaitVSync;
			// グラフィック環境依存。ビデオカードがZバッファ非対応の場合極端に画面がちらつくので、フォーマットを固定する。
			deviceManager.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
			deviceManager.PreferredBackBufferFormat = preferenceData.backBufferFormat;
			deviceManager.PreferredBackBufferWidth = screen.X;
			deviceManager.PreferredBackBufferHeight = screen.Y;
			deviceManager.PreferMultiSampling = preferenceData.isEnabledAntiAlias;
			// Must come after every Preferred setting and before the SpriteBatch is built on
			// deviceManager.GraphicsDevice, so the batch and the viewport see the new back buffer.
			deviceManager.ApplyChanges();

			CSpriteManager sprite = new CSpriteManager();
			sprite.spriteBatch = new SpriteBatch(deviceManager.GraphicsDevice);
			// Maps the fixed EResolution.SCREEN layout onto the chosen resolution;
			// initializeViewport reads it back through CGame.sprite, so the assignment to
			// CGame.sprite must come before that call.
			sprite.resolution = new CResolutionLetterBox(
				EResolution.SCREEN, resolution, false);
			CGame.sprite = sprite;
			// A zero InactiveSleepTime keeps the game loop from sleeping while the window is
			// inactive.
			CGame.instance.InactiveSleepTime = TimeSpan.Zero;
			initializeViewport();
			// DrawOrder int.MaxValue puts this component after every other drawable component; the
			// new component is not stored in a variable here.
			new CDrawableGameComponent(game, sprite, true).DrawOrder = int.MaxValue;
		}
		//=============================================================================
		/// <summary>
		/// 描画ビューポートを初期化します。
		/// </summary>
		private void initializeViewport() {
			// The cast relies on initialize having just installed a CResolutionLetterBox.
			CResolutionLetterBox resolution =
				(CResolutionLetterBox)CGame.sprite.resolution;
			GraphicsDevice device = CGame.instance.GraphicsDevice;
			// The logical screen rectangle is converted through the letterbox resolution, and its
			// position and size become the viewport.
			Rectangle actualScreen = resolution.convertRectangle(
				EResolution.SCREEN.toRect());
			Viewport viewport = device.Viewport;
			// 描画ビューポートを、スプライトマネージャの解像度に合わせて拡大します。
			viewport.X = actualScreen.X;
			viewport.Y = actualScreen.Y;
			viewport.Width = actualScreen.Width;
			viewport.Height = actualScreen.Height;
			// Viewport is a struct, so the edited copy takes effect only when it is assigned back
			// to the device.
			device.Viewport = viewport;
			// 画面の描画位置を左上に合わせます。
			resolution.alignHorizontal = EAlign.NEAR;
			resolution.alignVertical = EAlign.NEAR;
		}
		//=============================================================================
	}
}
