/*
 * Extra-life item state: on pickup it adds one life while life is at most 8, otherwise runs the
 * bomb item's pickup action instead, and in both cases adds 10 to the score.
 */
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.data;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
namespace brarozo.thM.state.chr.item
{
	/// <summary>残機アイテムで得る状態です。</summary>
	sealed class CStateItemExtend : CStateItemBase
	{
		/// <summary>この状態を示すインスタンスです。</summary>
		public readonly static IState<CItem, object> instance =
			new CStateItemExtend();

		/// <summary>残機アイテムで得る状態です。</summary>
		private CStateItemExtend() : base(new Microsoft.Xna.Framework.Rectangle(0 * 16, 0, 16, 16),
			new Microsoft.Xna.Framework.Color(178, 036, 202)) { }

		/// <summary>アイテムを獲得した際の処理を行います。</summary>
		public override void onGetAction()
		{
			CPlayer player = CPlayer.instance;
			// A life of exactly 8 still becomes 9. At 9 or more the bomb item's reward runs
			// instead.
			if (player.life <= 8) { ++player.life; }
			else { CStateItemBomb.instance.onGetAction(); }
			CVolatileData.score += 10;
		}
	}
}
