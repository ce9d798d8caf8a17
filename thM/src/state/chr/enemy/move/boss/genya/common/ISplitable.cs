using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.common
{
	/// <summary>
	/// ナイフで分裂できる弾の状態です。
	/// </summary>
	internal interface ISplitable
	{
		/// <summary>
		/// 弾を分裂させます。
		/// </summary>
		/// <param name="shot">分裂させる弾。</param>
		/// <returns>分裂したならば<c>true</c>。</returns>
		bool onSplit(CShot shot);
	}
}
