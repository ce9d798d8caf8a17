using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.scene.title;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.scene.tobecontinued
{
	/// <summary>
	/// 体験版の終わりに [TO BE CONTINUED...] を表示するシーンです。
	/// </summary>
	internal sealed class CSceneToBeContinued : CSceneBase
	{
		/// <summary>
		/// シングルトンインスタンス。
		/// </summary>
		public static readonly IState instance = new CSceneToBeContinued();

		/// <summary>
		/// 画像のレイヤー番号。
		/// </summary>
		private static readonly float layer = ELayerExtention.getLayer( ELayer.background );

		/// <summary>
		/// フェードインと待機とフェードアウトを行うAI。
		/// </summary>
		private readonly CEntity aiFade;

		/// <summary>
		/// 画像の不透明度。
		/// </summary>
		public float alpha;

		/// <summary>
		/// CSceneToBeContinued クラスの新しいインスタンスを初期化します。
		/// </summary>
		private CSceneToBeContinued()
			: base( "TO BE CONTINUED" )
		{
			// The fade entity is built once and owned by this singleton scene, so its state must
			// be re-armed on every entry, which setup does.
			aiFade = new CEntity( null, this );
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		public override void setup( CEntity entity, CGame privateMembers )
		{
			// Reset before re-arming the fade so a second visit starts fully transparent instead
			// of at the last opacity.
			alpha = 0;
			aiFade.nextState = CAIFadeIn.instance;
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
			// The fade entity is stepped before its state is checked, so the switch to the title
			// happens on the same frame the fade chain empties.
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
			Texture2D texture = CONTENT.texTobeContinued;
			// The texture is centred on the point (320,240). The alpha field is applied as its
			// opacity.
			CGame.sprite.add( texture, new Vector2( 320, 240 ), EAlign.Center, EAlign.Center,
				texture.Bounds, new Color( Color.White, alpha ), layer, SpriteBlendMode.AlphaBlend );
			base.draw( entity, privateMembers, gameTime );
		}
	}
}
