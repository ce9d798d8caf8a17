/*
 * Shows a dialogue portrait in place. draw adds the entity's texture at its position, anchored
 * bottom-center and scaled to 0.625, with the entity's source rectangle, color and layer. Only
 * draw is overridden here, and the constructor is protected so subclasses can reuse it.
 */
namespace brarozo.thM.state.manager.talk.cutin {
	using brarozo.nineball.data;
	using brarozo.nineball.data.content;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.manager.talk;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// 立ち絵をその場に表示する状態。
	/// </summary>
	internal class CStateStatic : CState<CEventCutin, object> {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CEventCutin, object> instance = new CStateStatic();

		/// <summary>
		/// CStateStatic のインスタンスを初期化します。
		/// </summary>
		protected CStateStatic() {
		}

		/// <summary>
		/// 立ち絵を描画します。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">使いません。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CEventCutin entity, object privateMembers, GameTime gameTime) {
			// Without a texture, this frame draws nothing.
			if (entity.texture != null) {
				CGame.sprite.add((CCache<Texture2D>)entity.texture, entity.position,
					EAlign.CENTER, EAlign.BOTTOM, entity.srcRect, entity.color,
					0, new Vector2(0.625f), SpriteEffects.None, entity.layer, SpriteBlendMode.AlphaBlend);
			}
		}
	}
}
