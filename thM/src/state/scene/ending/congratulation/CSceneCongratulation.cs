using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.state.scene.ending.congratulation.ai;
using brarozo.thM.state.scene.title;
using brarozo.thM.core;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.scene.ending.congratulation
{
	/// <summary>
	/// ご褒美を表示するシーンのステートです。
	/// </summary>
	internal sealed class CSceneCongratulation : CSceneBase
	{
		/// <summary>
		/// 通常時ステートのシングルトンインスタンス。
		/// </summary>
		public static readonly CSceneBase normal = new CSceneCongratulation( CONTENT.texEndingNormal );

		/// <summary>
		/// エクストラ時ステートのシングルトンインスタンス。
		/// </summary>
		public static readonly CSceneBase extra = new CSceneCongratulation( CONTENT.texEndingExtra );

		/// <summary>
		/// 背景レイヤー番号。
		/// </summary>
		private static readonly float backgroundLayer =
			ELayerExtention.getLayer( brarozo.thM.data.ELayer.background );

		/// <summary>
		/// フェードインとフェードアウトのソフトコーディングAI。
		/// </summary>
		private readonly CEntity aiFade;

		/// <summary>
		/// 背景画像。
		/// </summary>
		private readonly Texture2D background;

		/// <summary>
		/// 背景色。
		/// </summary>
		public Color color;

		/// <summary>
		/// CSceneCongratulation クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="background">背景画像。</param>
		private CSceneCongratulation( Texture2D background )
			: base( "ご褒美" )
		{
			// The scene itself is passed as the fade AI's private members, so the fade states can
			// reach the public color field.
			aiFade = new CEntity( null, this );
			this.background = background;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		public override void setup( CEntity entity, CGame privateMembers )
		{
			entity.resetCounter();
			// Both endings are reused singletons, so the color and the fade-in state are reset on
			// every entry.
			color = Color.Black;
			aiFade.nextState = CAIFade.fadein;
			base.setup( entity, privateMembers );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			// The fade AI is updated here directly, not through a task manager. Once its state is
			// empty, the scene returns to the title.
			aiFade.update( gameTime );
			if( aiFade.emptyState ) { entity.nextState = CSceneTitle.instance; }
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			// The same even 0.625 scale applies. The background goes in before the fade AI and
			// base draw.
			CGame.sprite.add(
				background,
				new Rectangle( 0, 0, 640, 480 ),
				new Rectangle( 0, 0, 1024, 768 ),
				color,
				backgroundLayer,
				SpriteBlendMode.AlphaBlend );
			aiFade.draw( gameTime );
			base.draw( entity, privateMembers, gameTime );
		}
	}
}
