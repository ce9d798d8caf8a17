/*
 * Draws a glowing shadow ball with a fading trail of copies behind it, spaced along the reverse of
 * its current velocity. The state has only a draw step. The sprite manager, texture and layer are
 * read once, when the single instance is built.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.anime
{
	/// <summary>
	/// 尾を引く影の描画状態です。
	/// </summary>
	internal sealed class CStateShadowTail : CState<CEntity, CCharacter>
	{
		/// <summary>尾の数</summary>
		private const int TAIL = 4;

		/// <summary>この状態の唯一の実体</summary>
		public static readonly IState<CEntity, CCharacter> instance = new CStateShadowTail();

		/// <summary>スプライト</summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>テクスチャ</summary>
		private readonly Texture2D texture = CONTENT.texDotEnemyOther;

		/// <summary>レイヤ</summary>
		private readonly float layer = ELayer.enemy.getLayer();

		/// <summary>コンストラクタ。</summary>
		private CStateShadowTail()
		{
		}

		/// <summary>影の玉と、速度の逆向きに薄れていく尾を描画します。</summary>
		/// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
		/// <param name="privateMembers">影</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void draw(CEntity entity, CCharacter privateMembers, GameTime gameTime)
		{
			// Each copy sits a quarter of one frame's velocity further back: velocity (8,0) gives
			// step (-2,0).
			Vector2 step = privateMembers.velocity * -0.25f;
			// Counts i from 3 down to 0, so the faintest, farthest copy is added first and the
			// head (i = 0) is added last.
			for (int i = TAIL; --i >= 0; )
			{
				// Alpha and scale shrink with distance: i = 0 gives 1 and i = 3 gives 0.25.
				float amount = 1f - i / (float)TAIL;
				// The i × 0.0001 layer offset gives each copy its own depth; the rotation grows by
				// 0.1 per counter step.
				sprite.add(texture, privateMembers.position + step * i, EAlign.center, EAlign.center,
					new Rectangle(0, 96, 32, 32), new Color(Color.White, amount), entity.counter * 0.1f,
					new Vector2(amount), SpriteEffects.None, layer + privateMembers.layerGap + i * 0.0001f,
					SpriteBlendMode.Additive);
			}
		}
	}
}
