/*
 * Shows the stage result screen. setup computes the bonuses and score into the values field, then
 * adds the stage-clear item and each row's caption, sign and value fonts to the entity's task
 * manager. update and draw just run that task manager. calculateBonus also adds to
 * CVolatileData.score and moves the point and graze baselines forward, so every setup changes the
 * global totals.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.generic.image;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.menu.title;

namespace brarozo.thM.state.manager
{
	/// <summary>ステージ結果のステートです。</summary>
	sealed class CStateStageResult : CState<CStageResult, object>
	{
		// プライベートコンストラクタ
		private CStateStageResult() { }
		
		/// <summary>セットアップ処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void setup(CStageResult entity, object privateMembers)
		{
			// Must run before the loop, because it fills the values read below.
			bool noMiss = calculateBonus();

			CTaskManager taskManager = entity.taskManager;
			CFont[,] results = entity.results;
			taskManager.Add(entity.stageClear);
			// 行ループ（表示項目ループ）
			for(int line = results.GetLength(0); --line >= 0; )
			{
				// 列ループ（フォント別ループ）
				for(int column = results.GetLength(1); --column >= 0; )
				{
					// Rows index the eight-entry caption, sign, colors and values arrays, and
					// columns index the three-entry alignHorizontal, so results can have at most 8
					// rows and 3 columns.
					CFont font = results[line, column];
					// Rows 3 and 4, the life and bomb bonuses, are left out unless noMiss is true;
					// when it is false, both bonuses are 0 anyway.
					if(noMiss || line != 3 && line != 4)
					{
						font.color = colors[line];
						font.alignHorizontal = alignHorizontal[column];
						switch(column)
						{
							// Captionフォント用処理
							case 0:
								font.text = caption[line];
								// キャプション欄が空白ならレベル値を設定
								if(caption[line] == string.Empty)
									font.text = CVolatileData.difficulty
										.ToString().ToUpper();
								break;
							// Signフォント用処理
							case 1:
								font.text = sign[line];
								break;
							// 値用処理
							case 2:
								font.text = values[line].ToString();
								break;
						}
						taskManager.Add(font);
					}
				}
			}
		}

		/// <summary>更新処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void update(CStageResult entity, object privateMembers, GameTime gameTime)
		{
			entity.taskManager.update(gameTime);
		}

		/// <summary>描画処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void draw(CStageResult entity, object privateMembers, GameTime gameTime)
		{
			entity.taskManager.draw(gameTime);
		}

		/// <summary>後始末処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		/// <param name="nextState">次ステート。</param>
		public override void teardown(CStageResult entity, object privateMembers, IState nextState)
		{
			/* NOOP */
		}
		
		/// <summary>ステージ結果データを算出します。</summary>
		/// <returns>ノーミスの場合、<c>true</c>を返します。</returns>
		private bool calculateBonus()
		{
			// stageId must be 1 to 8, because stageBonusList is read at stageId - 1. Point and
			// graze bonuses count only gains since the last result: 3 new points give 150,000 and
			// none gives the floor of 2,000, while 40 new grazes give 20,000 and none gives 20.
			int stageId = CStageManager.instance.stageId;
			// For stage 1 with selected equal to 0 this is false, so the life and bomb bonuses
			// stay 0.
			bool noMiss = CAIStateMain.instance.selected != 0 ||
				CStageManager.instance.stageId >= 2;

			// ステージボーナス
			int stageBonus = stageBonusList[stageId - 1];

			// ポイントボーナス
			int pointBonus = Math.Max((
				(int)CVolatileData.point - CVolatileData.clearancedPoint
				) * 50000, 2000);

			// グレイズボーナス
			int grazeBonus = Math.Max((
				CVolatileData.graze - CVolatileData.clearancedGraze
				) * 500, 20);

			// 残機ボーナス、ボムボーナス
			int playerBonus = 0;
			int bombBonus = 0;
			if(noMiss)
			{
				// One life left gives no life bonus, and three lives give 2,000,000.
				playerBonus = (CPlayer.instance.life - 1) * 1000000;
				bombBonus = 50000 * CPlayer.instance.bomb;
			}

			// 難易度補正値
			int difficultyRate = CVolatileData.difficulty.getRate();

			// 残機補正値
			int playerloseRate = playerRateList[
				(int)CGame.preferenceData.data.amountLife];

			// 補正値計算
			float rate = difficultyRate * playerloseRate * 1.0e-5f;

			// 獲得ポイント算出
			int score = (int)(rate * (
				stageBonus + pointBonus + grazeBonus +
				playerBonus + bombBonus
				)) * 10;
			// The life preference indexes the 11-entry playerRateList, so it must be 0 to 10.
			// Example: with both rates at 100, rate is 0.1, so a bonus sum of 10,152,000 gives
			// (int)1,015,200 × 10 = 10,152,000. Truncating before the × 10 keeps every score a
			// multiple of 10.
			CVolatileData.score += score;
			// Raising the baselines makes the next result count only points and grazes gained
			// after this one.
			CVolatileData.clearancedPoint = (int)CVolatileData.point;
			CVolatileData.clearancedGraze = CVolatileData.graze;

			#region 獲得データ格納 ***********************************************
			// Slots 0 to 7 line up with the rows of caption, sign and colors, and slots 5 and 6
			// hold the two rates shown with a % sign.
			values[0] = stageBonus;
			values[1] = pointBonus;
			values[2] = grazeBonus;
			values[3] = playerBonus;
			values[4] = bombBonus;
			values[5] = difficultyRate;
			values[6] = playerloseRate;
			values[7] = score;
			#endregion ************************************************************

			return noMiss;
		}
		
		/// <summary>ステージ結果エンティティ設定データ用インスタンス。</summary>
		public static readonly IState<CStageResult, object>
			instance = new CStateStageResult();

		// ステージ結果文字列
		private readonly string[] caption =
		{
			"STAGE", "POINT", "GRAZE", "PLAYER", "BOMB", string.Empty,
			"PLAYER", "TOTAL"
		};

		// 符号文字列
		private readonly string[] sign =
		{
			"=", "=", "=", "=", "=", "%", "%", "="
		};

		// 色
		private readonly Color[] colors = new[]
		{
			Color.White, Color.White, Color.White, Color.Yellow,
			Color.Yellow, Color.Pink, Color.Pink, Color.Gold
		};

		// 横位置配列
		private readonly EAlign[] alignHorizontal =
		{
			EAlign.LEFT, EAlign.CENTER, EAlign.RIGHT
		};

		// 値格納配列
		private readonly int[] values = new int[8];

		// ステージボーナス配列
		private readonly int[] stageBonusList = new[] {
			10000000, 20000000, 30000000, 40000000, 50000000, 60000000, 100000000,
			200000000
		};

		// 残機ボーナス配列
		private readonly int[] playerRateList = new[] {
			100, 100, 100, 100, 60, 30, 20, 10, 10, 10, 10
		};
	}
}
