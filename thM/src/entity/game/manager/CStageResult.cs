/*
 * Builds the single stage-clear result screen once, as a static instance: a centred "STAGE CLEAR"
 * caption and an 8-row by 3-column grid of menu fonts laid over the play field, plus a task
 * manager of its own. Every font comes from createFont, so all of them share the menu font
 * texture, the 0.625 scale, the game sprite manager and the field-information layer. start and
 * stop only set the next state, to CStateStageResult or to the empty state. Dispose tears down the
 * task manager before the entity itself.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.thM.state.manager;
using brarozo.nineball.data;
using brarozo.thM.core;
using brarozo.thM.data;
using Microsoft.Xna.Framework;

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
		/// <summary>
		/// Indexed [line, column]; rows are 28 pixels apart starting at field.Top + 160, so row 7
		/// sits at field.Top + 356.
		/// </summary>
		public readonly CFont[,] results;
		public readonly CTaskManager taskManager;

		private CStageResult() {
			Rectangle field = CFrame.instance.fieldArea;
			taskManager = new CTaskManager();
			stageClear = createFont(new Vector2(field.Center.X, field.Top + 96));
			stageClear.text = "STAGE CLEAR";
			stageClear.alignHorizontal = EAlign.CENTER;
			results = new CFont[8, 3];
			for(int line = 8; --line >= 0; ) {
				for(int column = 3; --column >= 0; ) {
					// column * 0.5f gives 0, 0.5 and 1, so the three columns sit 32 pixels in from
					// the field's left edge, at its centre, and 32 pixels in from its right edge.
					results[line, column] = createFont(new Vector2(
						MathHelper.Lerp(field.Left + 32, field.Right - 32, column * 0.5f), field.Top + 160 + line * 28));
				}
			}
		}

		private static CFont createFont(Vector2 pos) {
			CFont font = new CFont(CONTENT.texFontMenu);
			font.pos = pos;
			font.scale = new Vector2(0.625f);
			font.sprite = CGame.sprite;
			font.layer = ELayer.fieldInfomation.getLayer();
			return font;
		}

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
