/*
 * Difficulty menu used as two shared instances, main and practice, with identical entries.
 * Confirming stores the chosen difficulty and moves to player selection. Cancelling returns to the
 * main menu from main, or to stage selection from practice. The choice is written to
 * CVolatileData.difficulty, which CSceneGame later copies into the run record.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.title.game {
	/// <summary>
	///   難易度設定画面AIステート実装です。
	/// </summary>
	/// <remarks>
	///   シングルトン+コンポジット。
	/// </remarks>
	internal sealed class CAIStateSelectDifficulty : CAIStateBase {

		// 定義 -----

		/// <summary>難易度リストです。</summary>
		private static readonly EDifficulty[] difficultyList = {
			EDifficulty.easy,
			EDifficulty.normal,
			EDifficulty.hard,
			EDifficulty.lunatic
		};

		// フィールド -----

		/// <summary>本編設定です。</summary>
		public static readonly IState<CEntity, object> main = new CAIStateSelectDifficulty();

		/// <summary>練習設定です。</summary>
		public static readonly IState<CEntity, object> practice = new CAIStateSelectDifficulty();

		/// <summary>項目を設定します。</summary>
		private CAIStateSelectDifficulty() : base(new SData[] {
			new SData { caption = "Easy", description = "For beginners.", next = CAISelectPlayer.instance },
			new SData { caption = "Normal", description = "For ordinary players.", next = CAISelectPlayer.instance },
			new SData { caption = "Hard", description = "For skilled players.", next = CAISelectPlayer.instance },
			new SData { caption = "Lunatic", description = "For lunatics.", next = CAISelectPlayer.instance } }) { }

		// メソッド -----

		/// <summary>
		///   更新処理を実装します。
		/// </summary>
		/// <param name="entity">実体エンティティです。</param>
		/// <param name="privateMembers">privateメンバ変数です。</param>
		/// <param name="gameTime">現在のシーンの時間情報です。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
			// A positive result means confirm, a negative result means cancel, and zero leaves the
			// menu as it is.
			int push = checkInput();
			if (push > 0) {
				CGame.se.play(seEnterAssetName);
				entity.nextState = nextStateList[selected];
				// difficultyList lines up with the captions by index; for example, selected 2
				// gives hard.
				CVolatileData.difficulty = difficultyList[selected];
				remove(true);
			} else if (push < 0) {
				CGame.se.play(seCancelAssetName);
				// The instance itself tells which menu this was: main goes back to CAIStateMain,
				// and practice goes back to stage selection.
				entity.nextState = (this == main) ?	CAIStateMain.instance : CAIStateSelectStage.instance;
				remove(false);
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
