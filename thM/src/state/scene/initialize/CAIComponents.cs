/*
 * Initialization step that hands the game's content manager to CONTENT. It creates two small
 * overlay fonts, an FPS viewer and a play-time viewer, each wrapped in its own drawable game
 * component, plus an entity running the FPS calculator. It also places guide notifications at the
 * top right. CGame.instance and CGame.sprite must already be set when it runs.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.component;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.state.manager;
using brarozo.nineball.util;
using brarozo.nineball.util.storage;
using brarozo.thM.CL.state;
using brarozo.thM.core;
using brarozo.thM.data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.scene.initialize
{
	/// <summary>
	/// その他コンポーネントを初期化するためのステート
	/// </summary>
	sealed class CAIComponents : CAIBase
	{
		/// <summary>
		/// 外部からのインスタンス生成を許しません。
		/// </summary>
		private CAIComponents()
			:base("その他コンポーネントの初期化")
		{}

		/// <summary>
		/// 内部ステート
		/// </summary>
		public override IState nextState
		{
			// An empty next state means this step leads to no further inner state.
			get { return CState.empty; }
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		public override void initialize()
		{
			CGame game = CGame.instance;
			// The content manager is set before CONTENT.texFontMenu is read below.
			CONTENT.setContentManager(game.Content);
			CSpriteManager sprite = CGame.sprite;
			SpriteFont fontMenu = CONTENT.texFontMenu;
			float layerFace = ELayer.forceFace.getLayer();
			foreach (IState<CFont, object> state in new IState<CFont, object>[]
				{ CStateFPSViewer.instance, CStateTimeViewer.instance })
			{
				CFont fpsSprite = new CFont(fontMenu);
				fpsSprite.nextState = state;
				fpsSprite.sprite = sprite;
				fpsSprite.layer = layerFace;
				// The state is committed before the font is wrapped in a component.
				fpsSprite.commitNextState(true);
				fpsSprite.scale = new Vector2(5F / 12F);
				new CDrawableGameComponent(game, fpsSprite, true);
				if (state == CStateTimeViewer.instance)
				{
					// Only the time viewer is kept in CGame.timeViewer; the FPS font is reachable
					// only through its component.
					CGame.timeViewer = fpsSprite;
				}
			}
			new CDrawableGameComponent(game, new CEntity(CStateFPSCalculator.instance), true);
			CGuideWrapper.instance.NotificationPosition = NotificationPosition.TopRight;
		}

		/// <summary>
		/// 初期化を行うステートインスタンスを取得します。
		/// </summary>
		public static readonly IState instance = new CAIComponents();

	}	// CAIComponents {}

}	// brarozo.thM.state.scene.initialize {}
