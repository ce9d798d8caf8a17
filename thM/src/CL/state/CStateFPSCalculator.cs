using System.Diagnostics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.CL.state
{
	/// <summary>
	/// 描画回数から1秒ごとにフレームレートを算出する状態です。
	/// </summary>
	internal sealed class CStateFPSCalculator : CState<CEntity, object>
	{
		/// <summary>
		/// この状態の唯一の実体です。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CStateFPSCalculator();

		/// <summary>
		/// 計測用ストップウォッチ。
		/// </summary>
		private readonly Stopwatch stopwatch = Stopwatch.StartNew();

		/// <summary>
		/// 計測中の描画回数。
		/// </summary>
		private int frames;

		/// <summary>
		/// new できないようにデフォルトコンストラクタを private に。
		/// </summary>
		private CStateFPSCalculator()
		{
		}

		/// <summary>
		/// 直近のフレームレートを取得します。
		/// </summary>
		public static float fps { get; private set; }

		/// <summary>
		/// 描画回数を数え、1秒たつごとにフレームレートを更新します。
		/// </summary>
		public override void draw(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// This counts draws, not updates, so skipped draws lower the figure.
			frames++;
			double seconds = stopwatch.Elapsed.TotalSeconds;
			if (seconds >= 1)
			{
				// For example, 61 draws over 1.02 s gives 59.8. The single instance is shared, so
				// two entities using this state would count every frame twice. fps stays 0 until
				// the first full second.
				fps = (float)(frames / seconds);
				frames = 0;
				stopwatch.Restart();
			}
		}
	}
}
