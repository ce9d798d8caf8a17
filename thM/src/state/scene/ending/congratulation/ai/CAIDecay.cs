/*
 * Final stage of the congratulation screen: it waits, draws nothing itself, and after 200 frames
 * queues the fade-out state on its entity.
 */
namespace brarozo.thM.state.scene.ending.congratulation.ai
{
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;

	/// <summary>
	/// おめでとう画面:消去段階を表すAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CAIDecay : CState<CEntity, CSceneCongratulation>
	{
		/// <summary>このクラスのインスタンスを返します。</summary>
		public static readonly IState<CEntity, CSceneCongratulation>
			instance = new CAIDecay();

		/// <summary>
		/// <see cref="CAIDecay"/>を初期化します。
		/// </summary>
		private CAIDecay()
		{
		}

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public override void setup(CEntity entity, CSceneCongratulation privateMembers)
		{
			// The counter is reset so the 200-frame wait is timed from entering this stage.
			entity.resetCounter();
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CEntity entity, CSceneCongratulation privateMembers, GameTime gameTime)
		{
			// The counter must exceed 200, so the fade-out is first queued at counter 201 and is
			// set again on each later frame until the switch happens.
			if (entity.counter > 200)
			{
				entity.nextState = CAIFade.fadeout;
			}
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public override void draw(CEntity entity, CSceneCongratulation privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		public override void teardown(CEntity entity, CSceneCongratulation privateMembers, IState nextState)
		{
		}
	}
}
