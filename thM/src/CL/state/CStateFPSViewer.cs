/*
 * Shows the latest frame rate as text near the bottom-right of the screen. It only formats the
 * static value that CStateFPSCalculator refreshes, and hands the actual drawing to the default
 * font state.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.CL.state
{
	/// <summary>
	/// フレームレートを画面右下に表示する状態です。
	/// </summary>
	internal sealed class CStateFPSViewer : CState<CFont, object>
	{
		/// <summary>
		/// この状態の唯一の実体です。
		/// </summary>
		public static readonly IState<CFont, object> instance = new CStateFPSViewer();

		/// <summary>
		/// 描画に使う状態。
		/// </summary>
		private readonly IState<CFont, object> adaptee = nineball.state.fonts.CStateDefault.instance;

		/// <summary>
		/// new できないようにデフォルトコンストラクタを private に。
		/// </summary>
		private CStateFPSViewer()
		{
		}

		/// <summary>
		/// 表示位置を設定します。
		/// </summary>
		public override void setup(CFont entity, object privateMembers)
		{
			// Anchor point; with far alignment on both axes the text ends at this point, and the
			// play time line sits 14 pixels above it.
			entity.pos = new Vector2(636, 476);
			entity.alignHorizontal = EAlign.FAR;
			entity.alignVertical = EAlign.FAR;
		}

		/// <summary>
		/// 表示する文字列を更新します。
		/// </summary>
		public override void update(CFont entity, object privateMembers, GameTime gameTime)
		{
			// Rebuilt on every update with one decimal place, so 59.94 shows as "59.9fps".
			entity.text = CStateFPSCalculator.fps.ToString("0.0") + "fps";
		}

		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		public override void draw(CFont entity, object privateMembers, GameTime gameTime)
		{
			// Only the text and position differ from a plain font; the drawing itself is the
			// default state's.
			adaptee.draw(entity, privateMembers, gameTime);
		}
	}
}
