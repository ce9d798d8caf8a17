using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.scene.tobecontinued
{
	/// <summary>
	/// スタッフロール[To be continued]の動作定義。
	/// </summary>
	sealed class CAIFadeOut : CState<CEntity, CSceneToBeContinued>
	{
		#region 定数部

		/// <summary>
		/// 描画時間。
		/// </summary>
		const int EXPIRES = 40;

		#endregion

		/// <summary>
		/// 事前計算テーブル。
		/// </summary>
		private readonly float[] alpha = new float[EXPIRES + 1];

		/// <summary>
		/// 実行時インスタンスの初期化処理を行います。
		/// </summary>
		private CAIFadeOut()
			: base()
		{
			// 41 entries indexed by frame: alpha[t] = 1 - outCirc(t / 40).
			for (int t = EXPIRES; --t >= 0; )
			{
				alpha[t] = 1F - CInterpolate.amountOutCirc(t, EXPIRES);
			}
			// Forced to 0 so the fade always ends fully transparent.
			alpha[EXPIRES] = 0F;
		}

		/// <summary>
		/// 初期化メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		public override void setup(CEntity entity, CSceneToBeContinued privateMembers)
		{
			// The counter must restart at 0 to index the table from its first entry.
			entity.resetCounter();
		}

		/// <summary>
		/// 更新メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="gameTime">フレーム時間情報。</param>
		public override void update(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
		{
			int t = entity.counter;
			// counter must stay within 0..EXPIRES, or this index throws.
			privateMembers.alpha = alpha[t];

			// Alpha 0 is assigned on frame 40 before the entity is disposed.
			if (t >= EXPIRES)
			{
				entity.Dispose();
			}
		}

		/// <summary>
		/// 描画メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="gameTime">フレーム時間情報。</param>
		public override void draw(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
		{}

		/// <summary>
		/// 破棄メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="nextState">遷移先ステート。有効でない場合はnull。</param>
		public override void teardown(CEntity entity, CSceneToBeContinued privateMembers, IState nextState)
		{}

		#region プロパティ

		/// <summary>
		/// 動作定義。
		/// </summary>
		public static readonly IState<CEntity, CSceneToBeContinued> instance = new CAIFadeOut();

		#endregion

	}	// CAIFadeOut {}

}	// brarozo.thM.state.scene.tobecontinued {}
