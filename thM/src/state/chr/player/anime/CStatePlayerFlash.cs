/*
 * Short flash ring that marks the switch to slow movement. setup zeroes the counter. Each update
 * pins the effect to the player's current position and disposes it once the counter passes
 * INTERVAL. draw turns the same counter into an eased amount that shrinks the ring and fades it
 * out.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.player.anime
{
	/// <summary>
	/// 自機を包む閃光の演出状態です。
	/// </summary>
	internal sealed class CStatePlayerFlash : CState<CCharacter, object>
	{
		/// <summary>周期 [frame]</summary>
		private const int INTERVAL = 10;

		/// <summary>自機へ向かって縮む閃光（低速移動への切り替え）。</summary>
		public static readonly IState<CCharacter, object> reduce = new CStatePlayerFlash();

		/// <summary>スプライトマネージャ。</summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>テクスチャ。</summary>
		private readonly Texture2D texture = CONTENT.texDotSealTiny;

		/// <summary>レイヤ。</summary>
		private readonly float layer = ELayer.playerOverlap.getLayer();

		/// <summary>コンストラクタ。</summary>
		private CStatePlayerFlash()
		{
		}

		/// <summary>カウンタを初期化します。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		public override void setup(CCharacter entity, object privateMembers)
		{
			// Starting from zero makes the effect last a fixed count of frames from whenever this
			// state is set.
			entity.resetCounter();
		}

		/// <summary>自機に付いて動き、一定時間後に消滅します。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CCharacter entity, object privateMembers, GameTime gameTime)
		{
			// Copied every frame, so the ring follows the player rather than staying where it
			// appeared.
			entity.position = CPlayer.instance.position;
			// The test is strictly greater, so a counter of 10 still survives. Disposal comes at
			// the first update whose counter is above 10.
			if (entity.counter > INTERVAL)
			{
				entity.Dispose();
			}
		}

		/// <summary>縮みながら薄れていく輪を描画します。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(CCharacter entity, object privateMembers, GameTime gameTime)
		{
			// The amount is clamped to 0..1 over INTERVAL frames. At 0 the ring is drawn at scale
			// 2 and fully opaque; at 1 it is drawn at scale 0.5 and fully transparent. Additive
			// blending brightens whatever lies under it.
			float amount = CInterpolate.amountOutQuadClamp(entity.counter, INTERVAL);
			sprite.add(texture, entity.position, EAlign.center, EAlign.center,
				new Rectangle(0, 56, 48, 48), new Color(Color.White, 1f - amount),
				0f, new Vector2(MathHelper.Lerp(2f, 0.5f, amount)), SpriteEffects.None,
				layer, SpriteBlendMode.Additive);
		}
	}
}
