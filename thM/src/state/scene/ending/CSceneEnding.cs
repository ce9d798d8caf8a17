/*
 * Ending scene: it updates and draws two child entities, the talk and the staff roll. Once both
 * have no state left, it moves on to the extra or normal congratulation scene, depending on
 * difficulty. Holding the button at input index 4 runs both tasks twice per frame and sets the
 * BGM's Pitch variable to 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.scene.ending.congratulation;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.data.input;

namespace brarozo.thM.state.scene.ending
{
	/// <summary>
	/// エンディングの状態
	/// </summary>
	sealed class CSceneEnding : CSceneBase
	{
		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly CSceneBase instance = new CSceneEnding();

		/// <summary>
		/// カットインタスク
		/// </summary>
		readonly CEntity aiTalk = new CEntity();

		/// <summary>
		/// スタッフロールタスク
		/// </summary>
		readonly CEntity aiStaffRoll = new CEntity();

		/// <summary>
		/// 実行タスク一覧
		/// </summary>
		readonly CEntity[] tasks;

		readonly IList<SInputInfo> inputData =
			CInput.instance.collection.buttonList;
		/// <summary>
		/// Number of update passes per frame: 1 normally, 2 while button 4 is held.
		/// </summary>
		int repeat;

		/// <summary>
		/// エンディングの状態オブジェクトを生成します。
		/// </summary>
		private CSceneEnding() : base("エンディング") { tasks =
			new CEntity[] { aiTalk, aiStaffRoll }; }

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CEntity entity, CGame privateMembers)
		{
			entity.resetCounter();
			// Reset here so a speed-up left over from an earlier run of the scene does not carry
			// in.
			repeat = 1;
			aiTalk.nextState = CAITalkProgress.instance;
			aiStaffRoll.nextState = CAIStaffRollProgress.instance;
			CGame.bgm.play(EAudioIndex.BGM_Tr16.getAsset());
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void update(CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			bool complete = true;
			if(CGame.bgm.engine != null)
			{
				// Pitch and speed change only on push and release edges, and only while a BGM
				// engine exists.
				SInputInfo info = inputData[4];
				if(info.push)
				{
					CGame.bgm.engine.SetGlobalVariable("Pitch", 2F);
					repeat = 2;
				}
				if(info.release)
				{
					CGame.bgm.engine.SetGlobalVariable("Pitch", 1F);
					repeat = 1;
				}
			}
			// complete stays true only if every task reports emptyState after every pass;
			// task.update runs before the check, so the && never skips an update.
			for(int cntr1 = repeat; --cntr1 >= 0;)
				for(int cntr = tasks.Length; --cntr >= 0;)
				{
					CEntity task = tasks[cntr];
					task.update(gameTime);
					complete = complete && task.emptyState;
				}

			if(complete)
			{
				// Pitch goes back to 1 before the scene changes, in case the button is still held.
				if(CGame.bgm.engine != null)
					CGame.bgm.engine.SetGlobalVariable("Pitch", 1F);
				entity.nextState = CVolatileData.difficulty.extra() ? CSceneCongratulation.extra : CSceneCongratulation.normal;
			}
		}

		/// <summary>
		/// 描画します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void draw(CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			// Tasks are drawn in reverse array order, so the staff roll is drawn before the talk.
			for(int cntr = tasks.Length; --cntr >= 0;)
				tasks[cntr].draw(gameTime);
			base.draw(entity, privateMembers, gameTime);
		}
	}
}
