/*
 * Defines the bomb pickup from a sprite rectangle and a tint. Collecting it gives the player one
 * more bomb, or, once the stock is full, the big point item's effect, plus 10 score in either
 * case.
 */
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.eraser;
using brarozo.nineball.state;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.data;
using Microsoft.Xna.Framework;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.item
{
	/// <summary>
	/// ボムアイテムの状態遷移です。
	/// </summary>
	internal sealed class CStateItemBomb : CStateItemBase
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly CStateItemBase instance = new CStateItemBomb();
		/// <summary>
		/// 初期化を行います。
		/// </summary>
		private CStateItemBomb() :
			base(new Rectangle(19, 0, 16, 16), new Color(72, 166, 83))
		{
		}
		/// <summary>
		/// アイテムを取得した際の動作を記述します。
		/// </summary>
		public override void onGetAction()
		{
			CPlayer player = CPlayer.instance;
			// Increments are allowed up to 8, so the stock can reach 9; at 9 the pickup turns into
			// the big point item's action.
			if(player.bomb <= 8)
				player.bomb++;
			else CStateItemPoint.big.onGetAction();
			// The score bonus is added on both branches.
			CVolatileData.score += 10;
		}
	}
}
