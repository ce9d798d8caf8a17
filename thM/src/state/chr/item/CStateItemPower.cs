/*
 * Power item behaviour in three shared sizes (full, big, small) that differ only in sprite, marker
 * colour and the power they add. While the player's power sits at exactly 128, a power item on
 * screen swaps itself for the matching point item. When picked up it raises the player's power
 * toward the 128 cap, hands over to the point item's pickup action when power is already above the
 * cap, and always adds 10 to the score.
 */
namespace brarozo.thM.state.chr.item
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.graphics;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;

	/// <summary>
	/// パワーアイテムの動作AIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CStateItemPower : CStateItemBase
	{
		/// <summary>
		/// フルアイテムのインスタンスを返します。
		/// </summary>
		public static readonly CStateItemBase full = new CStateItemPower(
			new Rectangle(38, 0, 16, 16),
			new Color(193, 169, 62), 128);

		/// <summary>
		/// ビッグアイテムのインスタンスを返します。
		/// </summary>
		public static readonly CStateItemBase big = new CStateItemPower(
			new Rectangle(57, 0, 16, 16),
			new Color(216, 38, 38), 8);

		/// <summary>
		/// スモールアイテムのインスタンスを返します。
		/// </summary>
		public static readonly CStateItemBase small = new CStateItemPower(
			new Rectangle(57, 19, 16, 16),
			new Color(171, 30, 30), 1);

		/// <summary>
		/// 既定（ビッグアイテム）のインスタンスを返します。
		/// </summary>
		public static readonly CStateItemBase instance = big;

		/// <summary>
		/// 増えるパワーの値を返します。
		/// </summary>
		private readonly int point;

		/// <summary>
		/// <see cref="CStateItemPower"/>を初期化します。
		/// </summary>
		/// <param name="srcRect">元画像の矩形情報。</param>
		/// <param name="markerColor">マーカーの着色情報。</param>
		/// <param name="point">増えるパワーの値。</param>
		private CStateItemPower(Rectangle srcRect, Color markerColor, Int32 point)
			: base(srcRect, markerColor)
		{
			// point is the amount added to the player's power on pickup: 128 for full, 8 for big
			// and 1 for small.
			this.point = point;
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CItem entity, Object privateMembers, GameTime gameTime)
		{
			// Power 128 is the cap used in onGetAction, so at full power power items turn into
			// point items.
			if (CPlayer.instance.power == 128)
			{
				// Only small maps to the small point item; full and big both become the big point
				// item.
				entity.nextState = (this == small) ? CStateItemPoint.small : CStateItemPoint.big;
			}
			// The base update still runs after the swap is queued, so the off-field check and
			// movement happen this frame too.
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 獲得時の動作を実行します。
		/// </summary>
		public override void onGetAction()
		{
			CPlayer player = CPlayer.instance;
			// At exactly 128 this branch still runs and leaves power at 128.
			if (player.power <= 128)
			{
				// The sum is clamped to 128. For example 125 + 8 (big) = 133 is stored as 128, and
				// 40 + 1 (small) = 41.
				player.power = (Int16)(Math.Min(player.power + point, 128));
			}
			else
			{
				((this == small) ? CStateItemPoint.small : CStateItemPoint.big).onGetAction();
			}

			// The 10 points are added on every pickup, on top of anything the point item's action
			// adds.
			CVolatileData.score += 10;
		}
	}
}
