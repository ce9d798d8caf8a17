/*
 * Hosts the XNA game loop as a single instance. The private constructor sizes the back buffer from
 * the initial resolution, creates the guide wrapper, and wraps a root scene entity, started in the
 * scene-initialize state, in a drawable component. Main holds a mutex object for the whole run,
 * creates the save folder under the user's documents, sends the logger there, then runs the game;
 * an escaping exception is logged and rethrown. Initialize raises the system timer resolution and
 * drops gamer services if they are unavailable. Dispose releases the shared statics, restores the
 * timer resolution and clears instance last.
 */
using System;
using System.IO;
using System.Reflection;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.entity.component;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.util;
using brarozo.nineball.util.resolution;
using brarozo.nineball.util.storage;
using brarozo.nineball.util.thread;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.state.scene.initialize;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace brarozo.thM.core
{
	/// <summary>
	/// ゲーム実行のためのメインクラスです。
	/// </summary>
	sealed class CGame : Game
	{
		/// <summary>
		/// グラフィックデバイス。
		/// </summary>
		public readonly GraphicsDeviceManager graphicDeviceManager = null;

		/// <summary>
		/// 内部コンポーネント。
		/// </summary>
		public readonly CEntity scene = null;

		/// <summary>
		/// バージョンを表す文字列。
		/// </summary>
		public static readonly string version = string.Format("[v{0}]",
			Assembly.GetExecutingAssembly().GetName().Version.ToString());

		/// <summary>
		/// プロジェクト名。
		/// </summary>
		public static readonly string name = ((AssemblyProductAttribute)Attribute
			.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute)))
			.Product;

		/// <summary>
		/// 固定設定データセーブヘルパ。
		/// </summary>
		public static CSerializeHelper<CPreferenceData> preferenceData;

		/// <summary>
		/// リザルトデータセーブヘルパ。
		/// </summary>
		public static CSerializeHelper<CResultData> resultData;

		/// <summary>
		/// BGM鳴らすよー
		/// </summary>
		public static IAudio bgm;

		/// <summary>
		/// SE鳴らすよー
		/// </summary>
		public static IAudio se;

		/// <summary>
		/// 描画マネージャ
		/// </summary>
		public static CSpriteManager sprite;

		/// <summary>
		/// プレイ時間表示用エンティティ。
		/// </summary>
		public static CEntity timeViewer;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CGame()
		{
			// A second construction throws before instance is overwritten, so instance keeps
			// pointing at the live game until Dispose clears it.
			if (instance != null)
			{
				throw new InvalidOperationException(string.Format(brarozo.nineball.Properties.Resources.CLASS_ERR_SINGLETON, GetType().FullName));
			}
			instance = this;

			// The manager is created in the constructor, before Run, so the preferred back buffer
			// size set next applies when the device is created.
			graphicDeviceManager = new GraphicsDeviceManager(this);
			Rectangle initialRect = EResolution.initial.toRect();
			graphicDeviceManager.PreferredBackBufferWidth = initialRect.Width;
			graphicDeviceManager.PreferredBackBufferHeight = initialRect.Height;
			// The wrapper is not stored here; Initialize reaches it later through
			// CGuideWrapper.instance.
			new CGuideWrapper(this);

			scene = new CEntity(CSceneInitialize.instance, this);
			DrawableGameComponent component = new CDrawableGameComponent(this, scene, true);
			// UpdateOrder MaxValue makes the scene update after components with lower order, and
			// DrawOrder MinValue makes it draw before them.
			component.UpdateOrder = int.MaxValue;
			component.DrawOrder = int.MinValue;
		}

		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		public static CGame instance { get; private set; }

		/// <summary>
		/// ゲーム実行開始メソッド
		/// </summary>
		/// <param name="args">起動時コマンドライン引数</param>
		static void Main(string[] args)
		{
			try
			{
				// The mutex object is disposed only after the inner using has disposed the game.
				using (new CMutexObject())
				{
					using (CGame game = new CGame())
					{
						// Builds Personal/SavedGames/<product name>/AllPlayers;
						// DirectoryInfo.Create leaves an existing folder in place.
						string initialPath = Environment.GetFolderPath(
							Environment.SpecialFolder.Personal);
						string dir = Path.Combine(initialPath, "SavedGames");
						dir = Path.Combine(dir, name);
						dir = Path.Combine(dir, "AllPlayers");
						new DirectoryInfo(dir).Create();
						// The log file is set before the version line is logged, so that line and
						// any later exception go to the boot log in this folder.
						CLogger.outFile = Path.Combine(dir, Properties.Resources.FILE_BOOTLOG);

						CNitori.activate(dir);
						CLogger.add(string.Format("{0} - {1}{2}", name, version, CReleaseData.trial ? "(TRIAL VERSION)" : string.Empty));
						game.Run();
					}
				}
			}
			catch (Exception e)
			{
				// A bare throw keeps the original stack trace after logging.
				CLogger.add(e);
				throw;
			}
		}

		/// <summary>
		/// 初期化メソッド。
		/// </summary>
		protected override void Initialize()
		{
			// Asks for a 1 ms timer period; Dispose pairs it with timeEndPeriod(1).
			CMMSystem.timeBeginPeriod(1);
			try
			{
				base.Initialize();
			}
			catch (GamerServicesNotAvailableException ex)
			{
				// If gamer services cannot start, the game logs a warning and removes that
				// component so the rest of initialization can continue.
				CLogger.add(brarozo.nineball.Properties.Resources.LIVE_WARN_FAILED);
				CLogger.add(ex);
				CGuideWrapper.instance.removeGamerServiceComponent();
			}
		}

		/// <summary>
		/// 終了メソッド
		/// </summary>
		/// <param name="disposing">破棄処理を行うならtrue、行わないならfalse</param>
		protected override void Dispose(bool disposing)
		{
			CThreadPool.count = 0;
			scene.Dispose();
			preferenceData = null;
			CMisc.safeDispose(ref sprite);
			CMisc.safeDispose(ref se);
			CMisc.safeDispose(ref bgm);
			CIOInfo.instance.Dispose();
			CMMSystem.timeEndPeriod(1);
			base.Dispose(disposing);
			// Cleared last so a new CGame could be constructed after disposal.
			instance = null;
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="gameTime">フレーム時間情報</param>
		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			base.Draw(gameTime);
		}

	}	// CGame {}

}	// brarozo.thM.core {}
