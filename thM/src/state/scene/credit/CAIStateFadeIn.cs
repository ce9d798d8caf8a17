/*
 * Fades the credit scene's background in from black over LIMIT counts. It then starts content
 * loading and hands the entity to the state that waits for loading to finish. The fade colour is
 * kept in the scene's private members, and teardown restores it to white.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.manager;

namespace brarozo.thM.state.scene.credit
{
	/// <summary>
	/// 黒画面からフェードインを開始するAIの状態を実装します。
	/// </summary>
	internal sealed class CAIStateFadeIn : CState<CEntity, CSceneCredit.CPrivateMembers>
	{
		#region フィールド
		/// <summary>
		/// 状態のインスタンス
		/// </summary>
		public static readonly IState instance = new CAIStateFadeIn();
		#endregion

		#region 定数
		/// <summary>
		/// 実行時間
		/// </summary>
		private const int LIMIT = 30;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// クレジット表記AIの状態を初期化します。
		/// </summary>
		private CAIStateFadeIn() { }
		#endregion

		#region メソッド
		#region 更新関連
		#region setup
		/// <summary>
		/// 状態の開始時に実行する処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		public override void setup(
			CEntity entity, CSceneCredit.CPrivateMembers privateMembers)
		{
			// Restarting the counter means each entry begins the fade at count 0.
			entity.resetCounter();
		}
		#endregion

		#region update
		/// <summary>
		/// 状態の更新処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="gameTime">フレーム時間</param>
		public override void update(
			CEntity entity, CSceneCredit.CPrivateMembers privateMembers,
			GameTime gameTime)
		{
			int count = entity.counter;
			// The brightness is eased from the counter over 30 counts and clamped, so counts past
			// 30 stay at full brightness.
			float clr = CInterpolate.amountInQuadClamp(count, LIMIT);
			// Using the same value on all three channels gives a grey that rises toward white.
			privateMembers.colorBG = new Color(clr, clr, clr);
			if(count >= LIMIT)
			{
				// Loading starts only when the fade reaches its end. The entity then waits for it
				// in CAIStateWaitLoadComplete.
				privateMembers.loader.nextState = CStateContentLoader.instance;
				entity.nextState = CAIStateWaitLoadComplete.instance;
			}
		}
		#endregion
		#endregion
		#region 描画関連
		/// <summary>
		/// 状態の描画処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="gameTime">フレーム時間</param>
		public override void draw(
			CEntity entity, CSceneCredit.CPrivateMembers privateMembers,
			GameTime gameTime)
		{
		}
		#endregion

		#region teardown
		/// <summary>
		/// 状態の終了時に実行する処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="nextState">次ティックで設定する新しい状態</param>
		public override void teardown(
			CEntity entity, CSceneCredit.CPrivateMembers privateMembers,
			IState nextState)
		{
			// Full white is forced on exit, so leaving before the fade ends still leaves the
			// background at full brightness.
			privateMembers.colorBG = Color.White;
		}
		#endregion
		#endregion
	}
}
