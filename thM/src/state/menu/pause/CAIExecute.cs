/*
 * Endings for the pause menu. Each of five instances pairs a wait length, a flag for stopping BGM,
 * a fade state and an action. Setup restarts the counter, optionally stops the BGM and starts the
 * fade. Update, once the counter passes the wait, zeroes alpha and runs the action on every frame
 * the state is still active, then calls the base update.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.state.menu.core;
using brarozo.thM.state.menu.pause.core;
using brarozo.thM.core;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.scene;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.scene.title;

namespace brarozo.thM.state.menu.pause
{
	/// <summary>
	/// メニュー終了後の実行処理を行う状態遷移です。
	/// </summary>
	internal sealed class CAIExecute : CAIBase
	{
		/// <summary>
		/// 中断のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> abort =
			new CAIExecute(50, true, CAIFade.fadeoutFull, (entity, privateMembers) =>
			{
				// Abort moves the game scene to the title.
				CGame.instance.scene.nextState = CSceneTitle.instance;
			});
		/// <summary>
		/// リトライのステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> retry =
			new CAIExecute(50, true, CAIFade.fadeoutFull, (entity, privateMembers) =>
			{
				// Retry restarts the game scene.
				CGame.instance.scene.nextState = CSceneGame.instance;
			});
		/// <summary>
		/// 再開のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> resume =
			new CAIExecute(60, false, CAIFade.fadeIn, _resume);
		/// <summary>
		/// 再開のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> quickResume =
			new CAIExecute(20, false, CAIFade.fadeIn, _resume);
		/// <summary>
		/// 再開継続のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> resumeContinue =
			new CAIExecute(60, false, CAIFade.fadeIn, (entity, privateMembers) =>
			{
				// Continue adds 1 to score and refills life and bombs before the normal resume.
				CVolatileData.score++;
				CPlayer.instance.resetLifeAndBomb();
				_resume(entity, privateMembers);
			});
		/// <summary>
		/// 終了用のデリゲートです。
		/// </summary>
		private readonly System.Action<IEntity, object> action;
		/// <summary>
		/// フェードアウト時のステートを取得します。
		/// </summary>
		private readonly IState fadeState;
		/// <summary>
		/// 継続までの時間を取得します。
		/// </summary>
		private readonly int delay;
		/// <summary>
		/// BGMを停止するかどうかを取得します。
		/// </summary>
		private readonly bool stopBGM;
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// The restart makes delay count from this state's entry.
			entity.resetCounter();
			if (stopBGM)
				CGame.bgm.stop();
			// aiFade is switched to this instance's fade state at entry.
			aiFade.nextState = fadeState;
		}
		/// <summary>
		/// 実行用のデリゲート。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// The comparison is strict, so a delay of 50 first runs the action at counter 51.
			if (entity.counter > delay)
			{
				alpha = 0.0f;
				action(entity, privateMembers);
			}
			// The base update runs after the action on every frame.
			base.update(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="delay">継続までの時間。</param>
		/// <param name="fadeState">フェード時のステート。</param>
		/// <param name="action">終了時のフェード用のデリゲート。</param>
		private CAIExecute(int delay, bool stopBGM, IState fadeState, System.Action<IEntity, object> action) :
			base(new SData[0])
		{
			this.delay = delay;
			this.stopBGM = stopBGM;
			this.fadeState = fadeState;
			this.action = action;
		}
		/// <summary>
		/// 再開を行います。
		/// </summary>
		private static void _resume(IEntity entity, object privateMembers)
		{
			// The scene is resumed first, then the BGM restarts with the current stage's asset
			// name.
			CSceneGame.instance.resume();
			CGame.bgm.resume(CStageManager.instance.bgmAssetName);
		}
	}
}
