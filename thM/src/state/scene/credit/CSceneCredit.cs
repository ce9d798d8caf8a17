using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.core;
using brarozo.thM.state.scene.title;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;

namespace brarozo.thM.state.scene.credit
{
	/// <summary>
	/// クレジットシーンです。
	/// </summary>
	internal sealed class CSceneCredit : CSceneBase
	{
		/// <summary>
		/// シングルトンインスタンス。
		/// </summary>
		public static readonly IState instance = new CSceneCredit();

		/// <summary>
		/// 背景画像のZ座標。
		/// </summary>
		private readonly float layer = ELayerExtention.getLayer( ELayer.background );

		/// <summary>
		/// CSceneCredit インスタンスの説明付きプライベートメンバ。
		/// </summary>
		public sealed class CPrivateMembers
		{
			/// <summary>
			/// 非同期コンテンツローダ。
			/// </summary>
			public readonly CContentLoader loader = new CContentLoader();

			/// <summary>
			/// 背景色。
			/// </summary>
			public Color colorBG = Color.TransparentWhite;

			/// <summary>
			/// フィールド境界色。
			/// </summary>
			public Color colorBar = Color.TransparentWhite;
		}

		/// <summary>
		/// 初期化だけを行うAI。
		/// </summary>
		private readonly CEntity ai;

		/// <summary>
		/// 背景画像。
		/// </summary>
		private Texture2D texBackground;

		/// <summary>
		/// 説明付きプライベートメンバ。
		/// </summary>
		private readonly CPrivateMembers _private = new CPrivateMembers();

		/// <summary>
		/// クレジット シーンの新しいインスタンスを初期化します。
		/// </summary>
		private CSceneCredit()
			: base( "クレジット" )
		{
			// Built once for the singleton. The fade-in AI shares _private, whose colors it
			// drives.
			ai = new CEntity( CAIStateFadeIn.instance, _private );
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバ。</param>
		public override void setup( CEntity entity, CGame privateMembers )
		{
			// Starts with the loading texture. colorBG begins as TransparentWhite, so nothing
			// shows until its alpha is raised.
			texBackground = CONTENT.texLoading;
			localTaskManager.Add( _private.loader );
			localTaskManager.Add( ai );
			// Set after both tasks are registered and before the scene's first update.
			_private.loader.loadPerFrame = 2;
			base.setup( entity, privateMembers );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			localTaskManager.update( gameTime );
			// An empty state on the AI means its sequence has finished, which sends the scene back
			// to the title.
			if( ai.currentState == CState.empty ) { entity.nextState = CSceneTitle.instance; }
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			base.draw( entity, privateMembers, gameTime );
			// Both rectangles are 4:3, so the image scales evenly by 0.625 (640/1024 = 480/768).
			CGame.sprite.add(
				texBackground,
				new Rectangle( 0, 0, 640, 480 ),
				new Rectangle( 0, 0, 1024, 768 ),
				_private.colorBG,
				layer,
				SpriteBlendMode.AlphaBlend );
		}
	}
}
