/*
 * Plays a ring effect that spins, scales from scaleFrom to scaleTo and fades out, then disposes
 * the character. The four shared instances differ only in start scale, end scale and frame limit.
 * setup resets the counter that both update and draw read, so the effect restarts from its first
 * frame each time the state is entered.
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

namespace brarozo.thM.state.chr.gizmo
{
	/// <summary>
	/// 爆発・出現・消滅の演出状態です。
	/// </summary>
	internal sealed class CStateExplode : CState<CCharacter, object>
	{
		/// <summary>敵機の撃破。</summary>
		public static readonly IState<CCharacter, object> enep = new CStateExplode(0.2f, 2f, 20);

		/// <summary>大きな爆発。</summary>
		public static readonly IState<CCharacter, object> large = new CStateExplode(0.5f, 6f, 40);

		/// <summary>姿を隠す（広がって消える）。</summary>
		public static readonly IState<CCharacter, object> hidden = new CStateExplode(0.5f, 3f, 20);

		/// <summary>姿を現す（縮んで消える）。</summary>
		public static readonly IState<CCharacter, object> appear = new CStateExplode(3f, 0.5f, 20);

		/// <summary>スプライトマネージャ。</summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>テクスチャ。</summary>
		private readonly Texture2D texture = CONTENT.texDotSealTiny;

		/// <summary>レイヤ。</summary>
		private readonly float layer = ELayer.fieldAdd.getLayer();

		/// <summary>開始・終了時の拡大率。</summary>
		private readonly float scaleFrom, scaleTo;

		/// <summary>消えるまでのフレーム数。</summary>
		private readonly int limit;

		/// <summary>コンストラクタ。</summary>
		/// <param name="scaleFrom">開始時の拡大率。</param>
		/// <param name="scaleTo">終了時の拡大率。</param>
		/// <param name="limit">消えるまでのフレーム数。</param>
		private CStateExplode(float scaleFrom, float scaleTo, int limit)
		{
			this.scaleFrom = scaleFrom;
			this.scaleTo = scaleTo;
			this.limit = limit;
		}

		/// <summary>カウンタを初期化します。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		public override void setup(CCharacter entity, object privateMembers)
		{
			entity.resetCounter();
		}

		/// <summary>一定時間後に消滅させます。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CCharacter entity, object privateMembers, GameTime gameTime)
		{
			// Uses > rather than >=, so a counter equal to limit still draws; with limit 20,
			// disposal comes at counter 21.
			if (entity.counter > limit)
			{
				entity.Dispose();
			}
		}

		/// <summary>拡大率を変えながら薄れていく輪を描画します。</summary>
		/// <param name="entity">実体オブジェクト。</param>
		/// <param name="privateMembers">非公開メンバ変数。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(CCharacter entity, object privateMembers, GameTime gameTime)
		{
			// amount is derived from the counter against limit and drives both the fade and the
			// scale.
			float amount = CInterpolate.amountOutQuadClamp(entity.counter, limit);
			// Alpha is 1 - amount and scale is Lerp(scaleFrom, scaleTo, amount): for large at
			// amount 0.5, the ring is half transparent at scale 3.25. The rotation grows by 0.05
			// per counter step.
			sprite.add(texture, entity.position, EAlign.center, EAlign.center,
				new Rectangle(0, 56, 48, 48), new Color(Color.White, 1f - amount),
				entity.counter * 0.05f, new Vector2(MathHelper.Lerp(scaleFrom, scaleTo, amount)),
				SpriteEffects.None, layer, SpriteBlendMode.Additive);
		}
	}
}
