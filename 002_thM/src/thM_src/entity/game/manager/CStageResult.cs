using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.thM.state.manager;

namespace brarozo.thM.entity.game.manager {
	/// <summary>
	/// ステージ終了を表す『何か』です。
	/// </summary>
	internal sealed class CStageResult : CEntity {
		//=============================================================================
		// 静的な内容。
		public static readonly CStageResult instance = new CStageResult();
		//=============================================================================
		// メンバ変数。
		public readonly CFont stageClear;
		public readonly CFont[,] results;
		public readonly CTaskManager taskManager;

		public override void Dispose() {
			taskManager.Dispose();
			taskManager.nextState = CStateDefault.instance;
			base.Dispose();
		}

		public void start() {
			nextState = CStateStageResult.instance;
		}

		public void stop() {
			nextState = CState.empty;
		}
	}
}
