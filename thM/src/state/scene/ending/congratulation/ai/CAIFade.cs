/*
 * Fades the congratulation scene over EXPIRES (80) frames. Each update turns the entity's counter
 * into a brightness through the instance's getBright and writes it to the scene as a grey colour.
 * fadein rises along an in-circ curve, and fadeout is one minus an out-circ curve, so it falls.
 * Once the counter passes 80, fadein hands the entity to CAIDecay and fadeout disposes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.nineball.util.math;
using brarozo.thM.entity.system;

namespace brarozo.thM.state.scene.ending.congratulation.ai {
	/// <summary>
	/// <see cref="CSceneCongratulation"/>専用のAIです。
	/// </summary>
	/// <remarks>画面をフェードアウトして、状態AIを終了します。</remarks>
	internal sealed class CAIFade : CState<CEntity, CSceneCongratulation> {
		//=============================================================================
		// 静的な内容。
		public static readonly IState<CEntity, CSceneCongratulation> fadein = new CAIFade(
				i => CInterpolate.amountInCircClamp(i, EXPIRES));
		/// <summary>
		/// Because both curves are clamped, fadeout yields 1 at counter 0 and 0 from counter 80 on,
		/// while fadein goes the other way.
		/// </summary>
		public static readonly IState<CEntity, CSceneCongratulation> fadeout = new CAIFade(
				i => 1 - CInterpolate.amountOutCircClamp(i, EXPIRES));
		//=============================================================================
		// メンバ変数。
		/// <summary>
		/// フェード終了までにかかるフレーム数
		/// </summary>
		private const int EXPIRES = 80;
		public readonly Func<int, float> getBright;
		//=============================================================================
		// コンストラクタ／デストラクタ。
		private CAIFade(Func<int, float> getBright) {
			this.getBright = getBright;
		}
		//=============================================================================
		// publicまたはinternal関数。
		/// <remarks>
		/// すでにAIで使うデータを初期化している時はこの関数を使ってください。
		/// </remarks>
		/// <param name='entity'>AIの実行を開始するエンティティです。</param>
		public override void setup(CEntity entity, CSceneCongratulation privateMembers) {
			// Resetting here makes every fade start at counter 0, so a fadeout that follows a
			// fadein replays the full 80 frames.
			entity.resetCounter();
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// エンティティを更新します。
		/// </summary>
		public override void update(CEntity entity, CSceneCongratulation privateMembers, GameTime gameTime) {
			int count = entity.counter;
			// The test is > rather than >=, so counter 80 is still a normal step. Follow-up states
			// are chosen by comparing against the static fadein, and the colour write below still
			// runs on the frame that requests the change.
			if (count > EXPIRES)
				if (this == fadein) entity.nextState = CAIDecay.instance;
				else entity.Dispose();
			float bright = getBright(count);
			// The float Color constructor takes channels from 0 to 1, so bright 1 gives white and
			// 0 gives black.
			privateMembers.color = new Color(bright, bright, bright);
		}

		/// <summary>
		/// エンティティを描画します。
		/// </summary>
		public override void draw(CEntity entity, CSceneCongratulation privateMembers, GameTime gameTime) { }
		//-----------------------------------------------------------------------------
		/// <summary>
		/// 次に実行する状態AIに移行したときに呼ばれます。
		/// </summary>
		public override void teardown(CEntity entity, CSceneCongratulation privateMembers, IState nextState) { }
		//=============================================================================
	}
}
