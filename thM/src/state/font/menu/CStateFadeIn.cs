using Microsoft.Xna.Framework;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.util.math;

namespace brarozo.thM.state.font.menu
{
	/// <summary>
	/// メニューの項目がフェードインするAIのプロパティです。
	/// </summary>
	internal sealed class CStateFadeIn : CStateBase
	{
		#region 定数
		/// <summary>
		/// フェードインにかける時間
		/// </summary>
		private const int FADETIME = 50;
		#endregion

		#region フィールド
		/// <summary>
		/// 状態のインスタンス
		/// </summary>
		public static new readonly IState<CFont, object> instance = new CStateFadeIn();
		#endregion

		#region コンストラクタ
		/// <summary>
		/// メニューの項目がフェードインするAIのプロパティを初期化します。
		/// </summary>
		private CStateFadeIn() { }
		#endregion
	}
}
