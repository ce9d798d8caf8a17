/*
 * Runs the title screen. setup refreshes release data and restarts the title music. It starts a
 * first fade-in only when arriving from the credit scene, then adds the fade AI, the menu AI and
 * the version text to the local task manager. The two AIs share one private-members object, and
 * draw reads its logoXOffset and colorBG every frame. The static bright value tints the cut-in
 * image. update switches to the game scene once the menu AI has run and reached the empty state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.state.misc;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.scene.credit;
using brarozo.thM.data.durable;

namespace brarozo.thM.state.scene.title
{
	/// <summary>
	/// タイトル画面シーンです。
	/// </summary>
	internal sealed class CSceneTitle : CSceneBase
	{
		#region private
		#region 内包クラス
		/// <summary>
		/// 非公開メンバーを格納するクラスです。
		/// </summary>
		public sealed class CPrivateMembers
		{
			/// <summary>
			/// This shift moves the logo by its full amount and the cut-in by one tenth of it, so
			/// the two slide at different rates.
			/// </summary>
			public float logoXOffset;
			/// <summary>
			/// Tint for the background and the bottom strip. White draws them unchanged.
			/// </summary>
			public Color colorBG = Color.White;
		}
		#endregion

		/// <summary>
		/// 非公開メンバーを格納するインスタンスです。
		/// </summary>
		private readonly CPrivateMembers _private = new CPrivateMembers();
		#endregion

		#region 隠しフィールド
		/// <summary>
		/// フェードインを行うAI
		/// </summary>
		public readonly CEntity aiFade;
		/// <summary>
		/// メニューを制御するAI
		/// </summary>
		private readonly CEntity aiMenu;
		/// <summary>
		/// 背景画像
		/// </summary>
		private readonly Texture2D texBackground = CONTENT.texTitleBackground;
		/// <summary>
		/// 桂花画像
		/// </summary>
		private readonly Texture2D texBGCutin = CONTENT.texTitleBackgroundCutIn;
		/// <summary>
		/// 博麗霊夢タイトル画像
		/// </summary>
		private readonly Texture2D texTitle = CONTENT.texTitle;
		/// <summary>
		/// 東方遊魚伝 タイトル画像
		/// </summary>
		private readonly Texture2D texNewTitleBG = CONTENT.texNewTitleBG;
		/// <summary>
		/// バージョン表記
		/// </summary>
		private readonly CFont version;
		/// <summary>
		/// クレジット表記のレイヤー
		/// </summary>
		private readonly float layerCredit = ELayer.fieldInfomation.getLayer();
		/// <summary>
		/// 背景のレイヤー
		/// </summary>
		private readonly float layerBG = ELayer.background.getLayer();
		/// <summary>
		/// カットインのレイヤー
		/// </summary>
		private readonly float layerCutin = ELayer.cutInPlayer.getLayer();
		#endregion

		#region フィールド
		/// <summary>
		/// シーンのインスタンス
		/// </summary>
		public static readonly CSceneTitle instance = new CSceneTitle();
		/// <summary>
		/// 表示画像の輝度
		/// </summary>
		public static float bright = 0f;
		#endregion

		#region メソッド
		#region コンストラクタ
		/// <summary>
		/// シーンを初期化します。
		/// </summary>
		private CSceneTitle() : base("タイトル")
		{
			// Both AIs get the same _private instance, so anything one writes is seen by the other
			// and by draw.
			aiFade = new CEntity(null, _private);
			aiMenu = new CEntity(null, _private);
			version = new CFont(CONTENT.texFontMenu);
			// The version comes first, then "TRIAL" for trial builds.
			version.text = string.Format("{0}{1}",
				CGame.version, CReleaseData.trial ? "TRIAL" : "");
			version.layer = 1f;
			version.alignHorizontal = EAlign.Out;
			version.alignVertical = EAlign.In;
			// 0.625 matches the scale of the title images, which maps 1024 source pixels onto the
			// 640-pixel-wide screen.
			version.scale = new Vector2(0.625f);
			// x 640 is the right edge of the 640-wide area that draw fills.
			version.pos = new Vector2(640f, 0f);
		}
		#endregion
		#region 更新関連
		/// <summary>
		/// 状態の開始時に実行する処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		public override void setup(CEntity entity, CGame privateMembers)
		{
			// Release data is refreshed from the stored results each time the title opens.
			CReleaseData.refresh(CGame.resultData.data);
			CGame.bgm.stop(AudioStopOptions.Immediate);
			CGame.bgm.play(EAudioIndex.BGM_Tr1.getAsset());
			if(CGame.timeViewer != null)
			{
				CGame.timeViewer.resetCounter();
			}
			_private.colorBG = Color.White;
			// Only arrival from the credit scene plays the first fade-in. Arriving from anywhere
			// else leaves aiFade's state unchanged.
			if(entity.previousState == CSceneCredit.instance)
			{
				aiFade.nextState = CAIStateFirstFadeIn.instance;
			}
			aiMenu.nextState = CAIStateMain.instance;
			version.gradationMode = false;
			version.sprite = CGame.sprite;
			version.nextState = nineball.state.fonts.CStateGradation.instance;
			localTaskManager.Add(aiFade);
			localTaskManager.Add(aiMenu);
			localTaskManager.Add(version);
			// bright is reset to 0 so the cut-in starts black. With additive blending a black tint
			// adds nothing, so the cut-in stays invisible until bright is raised.
			bright = 0f;
			base.setup(entity, privateMembers);
		}
		/// <summary>
		/// 状態の更新処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="gameTime">フレーム時間</param>
		public override void update(
			CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			// The counter check requires the menu AI to have counted past zero. That way an empty
			// state is read as "menu finished" only after the menu has been running.
			if(aiMenu.counter > 0 && aiMenu.currentState == CState.empty)
			{
				// ゲーム開始
				entity.nextState = CSceneGame.instance;
			}
			base.update(entity, privateMembers, gameTime);
		}
		#endregion

		#region 描画関連
		/// <summary>
		/// 状態の描画処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="gameTime">フレーム時間</param>
		public override void draw(
			CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			CSpriteManager sprite = CGame.sprite;
			Color colorBright = new Color(bright, bright, bright);
			// Draws the logo from a 628x194 region of texNewTitleBG at 0.625 scale, about 393x121
			// on screen, shifted right by logoXOffset.
			sprite.add(
				texNewTitleBG, new Vector2(
					18f + _private.logoXOffset, 20f),
				EAlign.In, EAlign.In,
				new Rectangle(0, 796, 628, 194), Color.White, 0f,
				new Vector2(0.625f), SpriteEffects.None,
				layerCredit, SpriteBlendMode.Additive);
			// The cut-in moves at one tenth of logoXOffset and is tinted by bright. At 0.625 scale
			// its 746x912 region covers about 466x570.
			sprite.add(texBGCutin,
				new Vector2(192f + _private.logoXOffset * .1f, 64f),
				EAlign.In, EAlign.In,
				new Rectangle(0, 0, 746, 912),
				colorBright, 0f, new Vector2(0.625f), SpriteEffects.None,
				layerCutin, SpriteBlendMode.Additive);
			// Stretches the 1024x768 source onto a 640x480 area, the same 0.625 ratio as the other
			// title images.
			sprite.add(texBackground,
				new Rectangle(0, 0, 640, 480),
				new Rectangle(0, 0, 1024, 768),
				_private.colorBG, layerBG, SpriteBlendMode.Additive);
			// 24 source rows become 15 screen rows (24 x 0.625 = 15), drawn from y 460 to the
			// bottom strip's end at 475.
			sprite.add(
				texNewTitleBG, new Rectangle(0, 460, 640, 15),
				new Rectangle(0, 770, 1024, 24), _private.colorBG,
				layerCredit, SpriteBlendMode.Additive);
			// The base draw runs after this scene's sprites are queued.
			base.draw(entity, privateMembers, gameTime);
		}
		#endregion
		#endregion
	}
}
