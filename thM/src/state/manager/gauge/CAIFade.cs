using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.manager.gauge
{
	/// <summary>
	/// フェード状態を表すステートです。
	/// </summary>
	internal sealed class CAIFade : CState<CEntity, CStateGauge>
	{
		/// <summary>
		/// Used both as the fade length in updates and as the upward offset of the fade-out.
		/// </summary>
		private const int INTERVAL = 80;
		private readonly Vector2 target;
		private Vector2 start;

		private CAIFade(Vector2 target)
		{
			this.target = target;
		}

		/// <summary>
		/// フェードイン状態ステートを表すステートを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, CStateGauge> fadein = new CAIFade(Vector2.Zero);

		/// <summary>
		/// フェードアウト状態ステートを表すステートを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, CStateGauge> fadeout =
			new CAIFade(new Vector2(0.0f, -INTERVAL));

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CEntity entity, CStateGauge privateMembers)
		{
			// The counter restarts at 0, so the easing always begins at the start position.
			entity.resetCounter();
			// The fade starts from the current offset, so switching fades partway through does not
			// jump.
			this.start = privateMembers.positionGap;
		}

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, CStateGauge privateMembers, GameTime gameTime)
		{
			int c = entity.counter;
			// The position is still set on this update with the amount clamped to 1, so it ends
			// exactly on the target.
			if (c >= INTERVAL) entity.nextState = CState.empty;
			privateMembers.positionGap = Vector2.Lerp(start, target,
				CInterpolate.amountOutQuadClamp(c, INTERVAL));
		}

		/// <summary>
		/// グラフィックを描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw(
			CEntity entity, CStateGauge privateMembers, GameTime gameTime) { }

		/// <summary>
		/// ステート終了時の処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="nextState">次フレームでのステート。</param>
		public override void teardown(CEntity entity, CStateGauge privateMembers, IState nextState) { }
	}
}
