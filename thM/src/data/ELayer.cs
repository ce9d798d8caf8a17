namespace brarozo.thM.data
{
	using brarozo.thM.entity.game.manager;

	/// <summary>
	/// 描画レイヤー（奥から手前の順。値が大きいほど手前）
	/// </summary>
	internal enum ELayer : byte
	{
		/// <summary>
		/// The order is the drawing depth. getLayer divides by 22, so these 17 layers span 0 to
		/// 16/22 ≈ 0.727, leaving room below 1.
		/// </summary>
		background, enemy, item, player, fieldAdd, enemyShot, playerOverlap,
		cutInEnemy, cutInPlayer, cutInTalkBackground, cutInTalkForeground,
		gauge, window, fieldInfomation, windowInfomation, frameInfomation, forceFace
	}

	/// <summary>
	/// レイヤー拡張メソッド郡
	/// </summary>
	internal static class ELayerExtention
	{
		/// <summary>
		/// 1つのレイヤーと次のレイヤーの差
		/// </summary>
		public const float GAP = 1f / 22f;
		/// <summary>
		/// 帯域の近いレイヤーの差(計画)
		/// </summary>
		public const float GAP_TITHE = GAP / 10f;
		/// <summary>
		/// レイヤー値を取得します。
		/// </summary>
		/// <returns>レイヤー値。</returns>
		public static float getLayer(this ELayer layer)
		{
			// For example, player (3) gives 3/22 ≈ 0.136. Adjacent layers differ by exactly GAP.
			return (byte)layer / 22f;
		}
	}
}
