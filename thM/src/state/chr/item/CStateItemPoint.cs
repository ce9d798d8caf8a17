/*
 * Point item states in two sizes, each a shared instance holding a fixed base score and a point
 * increment. On pickup the base score is scaled by the player's vertical position rate, floored
 * and rounded down to tens, and the increment is added to the accumulated point total.
 */
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace brarozo.thM.state.chr.item
{
	/// <summary>パワーアイテムで得るスコアを示す状態です。</summary>
	sealed class CStateItemPoint : CStateItemBase
	{
		/// <summary>大点サイズのスコア価値を示す定数です。</summary>
		public static readonly CStateItemBase big = new CStateItemPoint(
			new Rectangle(0, 19 + 0, 16, 16),
			new Color((byte)74, (byte)74, (byte)181), 10, 1f);

		/// <summary>小点サイズのスコア価値を示す定数です。</summary>
		public static readonly CStateItemBase small = new CStateItemPoint(
			new Rectangle(38, 19 + 0, 16, 16),
			new Color((byte)27, (byte)27, (byte)89), 1, 0.1f);

		/// <summary>アイテムが与えるスコアです。</summary>
		private readonly int score;

		/// <summary>アイテムが累積するポイントです。</summary>
		private readonly float point;

		/// <summary>アイテムで得るスコアを示す状態です。</summary>
		private CStateItemPoint(Rectangle srcRect
			, Color markerColor, int score, float point)
			: base(srcRect, markerColor)
		{
			this.score = score;
			this.point = point;
		}

		/// <summary>アイテムを獲得した際の処理を行います。</summary>
		public override void onGetAction()
		{
			// A posRate.Y of 0 gives a multiplier of 1000, and 1 gives 1.
			float value = MathHelper.Lerp(1f, 1000f,
				1f - CPlayer.instance.posRate.Y);
			// The product is raised to at least 10, then truncated to a multiple of 10. Big (10)
			// at multiplier 1000 gives (int)(10000 * 0.1) * 10 = 10000. Small (1) at multiplier 1
			// gives max(1, 10) = 10, which adds 10.
			CVolatileData.score +=
				(int)(MathHelper.Max(score * value, 10f) * 0.1f) * 10;
			CVolatileData.point += point;
		}
	}
}
