/*
 * Animates the exit of a cut-in over LIMIT (8) updates. It writes scale, alphas and positions into
 * the CStateCutIn object passed as privateMembers, and draws nothing itself. A ratio computed from
 * the counter and LIMIT enlarges the picture from 2× to 3×, fades both layers and slides them.
 * Once the counter reaches LIMIT, the entity is moved to CState.empty.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace brarozo.thM.state.chr.gizmo.cutin {
	/// <summary>
	/// カットインAI：消去表現。
	/// </summary>
	internal sealed class CutInAnimation : CState<CEntity, CStateCutIn> {
		#region "fields and properties"

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, CStateCutIn> instance = new CutInAnimation();
		/// <summary>
		/// 処理ループ回数。
		/// </summary>
		public const int LIMIT = 8;

		/// <summary>
		/// 立ち絵の方向を求めるデリゲート配列。
		/// </summary>
		private readonly Func<float, float>[] direction = { a => MathHelper.Lerp(192.0f, 0.0f, a),
			a => MathHelper.Lerp(224.0f, 360.0f, a) };

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CutInAnimation"/>クラスの初期化を行います。
		/// </summary>
		private CutInAnimation() { }

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEntity entity, CStateCutIn privateMembers) {
			// Restarting the counter measures the 8-update animation from this state's setup.
			entity.resetCounter();
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, CStateCutIn privateMembers, GameTime gameTime) {
			int counter = entity.counter;
			// This ratio drives every Lerp below. For example, at 0.5 the scale is 2.5, alpha[0]
			// is 0.5, alpha[1] is 0.1 and layer 1 sits at y -288.
			float ratio = CInterpolate.amountInQuadClamp(counter, LIMIT);
			privateMembers.scale = new Vector2(MathHelper.Lerp(2.0f, 3.0f, ratio));
			privateMembers.alpha[0] = 1.0f - ratio;
			privateMembers.alpha[1] = MathHelper.Lerp(0.2f, 0.0f, ratio);
			// privateMembers.direction indexes the two-entry array. 0 slides x from 192 to 0, 1
			// slides it from 224 to 360, and any other value throws IndexOutOfRangeException.
			privateMembers.position[0] = new Vector2(
				direction[privateMembers.direction].Invoke(ratio), 480.0f);
			// Layer 1 stays at x 240 and moves from y -192 to -384.
			privateMembers.position[1] = new Vector2(240.0f, MathHelper.Lerp(-192.0f, -384.0f, ratio));
			// This is checked after the values are written, so the last update still applies its
			// ratio before the switch to the empty state.
			if (counter >= LIMIT) { entity.nextState = CState.empty; }
		}

		/// <summary>
		/// ステートにおける描画処理を記述します。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void draw(CEntity entity, CStateCutIn privateMembers, GameTime gameTime) { }

		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CEntity entity, CStateCutIn privateMembers, IState nextState) { }

		#endregion // "methods"
	}
}
