using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;

namespace brarozo.thM.state.menu.pause.core
{
	/// <summary>
	/// 一時停止メニューのフェード状態
	/// </summary>
	sealed class CAIFade : CState<CEntity, CAIBase>
	{
		/// <summary>
		/// フェードの時間
		/// </summary>
		const int LIMIT = 20;

		/// <summary>
		/// 暗転先のアルファ値
		/// </summary>
		readonly float target;

		/// <summary>
		/// フェードイン・アウト状態オブジェクトを生成します。
		/// </summary>
		/// <param name="target">暗転先のアルファ値</param>
		private CAIFade(float target) { this.target = target; }

		/// <summary>
		/// フェードアウト[半透明]状態を取得します。
		/// </summary>
		public static readonly IState<CEntity, CAIBase> fadeoutHalf = new
			CAIFade(0.5F);

		/// <summary>
		/// フェードアウト[完全透明]状態を取得します。
		/// </summary>
		public static readonly IState<CEntity, CAIBase> fadeoutFull = new
			CAIFade(1F);

		/// <summary>
		/// フェードイン状態を取得します。
		/// </summary>
		public static readonly IState<CEntity, CAIBase> fadeIn = new
			CAIFade(0F);

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CEntity entity, CAIBase privateMembers)
		{
			entity.resetCounter();
			// The fade starts from the shared current alpha. A fade that replaces an unfinished
			// one continues from there instead of jumping.
			privateMembers.startAlpha = CAIBase.alpha;
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void update(CEntity entity, CAIBase privateMembers, GameTime gameTime)
		{
			int fadeCnt = entity.counter;
			// All instances write the same static alpha. It reaches target at count 20 and is
			// clamped there.
			CAIBase.alpha = CInterpolate.lerpClampOutQuad(
				privateMembers.startAlpha, target, fadeCnt, LIMIT);
			// The final frame has already written exactly target, so the entity can dispose itself
			// once the fade ends.
			if(fadeCnt >= LIMIT)
				entity.Dispose();
		}

		/// <summary>
		/// 描画します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void draw(CEntity entity, CAIBase privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown(CEntity entity, CAIBase privateMembers, IState nextState)
		{
		}
	}
}
