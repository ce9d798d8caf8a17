/*
 * Base class for one stage, run as a state of the stage manager. Each subclass supplies the stage
 * script as a coroutine, the state to move to next, and the logo rectangle. setup reseeds the
 * shared random generator, queues the script, and shows the stage logo and BGM title through a
 * private task manager. update advances those tasks and the script. Once no coroutine is left, it
 * records the stage result, saves it, and selects the next state. teardown resets the camera path
 * and fog and disposes the task manager.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.font;
using brarozo.thM.state.menu.title;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System;
using System.Collections;
using System.Collections.Generic;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.CL.entity.fryweight.chr;

namespace brarozo.thM.state.stage
{
	/// <summary>
	/// ステージの基底クラスです。
	/// </summary>
	internal abstract class CStageBase : CState<CStageManager, object>
	{
		/// <summary>
		/// BGM の <see cref="EAudioIndex"/> を設定して、<see cref="CStageBase"/> クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="bgm">使用する BGM。</param>
		public CStageBase(EAudioIndex bgm)
		{
			// The manager, field rectangle and center are read once here, so they reflect CFrame's
			// values when the stage object is constructed.
			mgrEnemy = CEnemyManager.enemy;
			field = CFrame.instance.fieldArea;
			center = CFrame.instance.centerV2;
			this.bgm = bgm;
			taskManager = new CTaskManager();
			// Both display entities are created here but only start being updated once setup adds
			// them to the task manager.
			aiStageLogo = new CEntity(null, this);
			aiBGMTitleView = new CFont(CONTENT.texFontMenu);
			aiBGMTitleView.layer = ELayer.fieldInfomation.getLayer();
			// The title text is anchored at the field's bottom-left corner: left alignment at
			// origin, vertical alignment at end, so it sits just above field.Bottom.
			aiBGMTitleView.pos = new Vector2(field.Left, field.Bottom);
			aiBGMTitleView.alignHorizontal = EAlign.origin;
			aiBGMTitleView.alignVertical = EAlign.end;
			aiBGMTitleView.scale = new Vector2(0.625f);
			aiBGMTitleView.sprite = CGame.sprite;
		}

		/// <summary>
		/// 使用する BGM を取得します。
		/// </summary>
		private readonly EAudioIndex bgm;

		/// <summary>
		/// ステージロゴを表示するエンティティを取得します。
		/// </summary>
		private readonly CEntity aiStageLogo;

		/// <summary>
		/// BGM タイトルを表示するフォントを取得します。
		/// </summary>
		private readonly CFont aiBGMTitleView;

		/// <summary>
		/// 敵マネージャのインスタンスを取得します。
		/// </summary>
		protected readonly CEnemyManager mgrEnemy;

		/// <summary>
		/// フィールド枠値を取得します。
		/// </summary>
		protected readonly Rectangle field;

		/// <summary>
		/// フィールド中央座標を取得します。
		/// </summary>
		protected readonly Vector2 center;

		/// <summary>
		/// 内部エンティティを管理するタスクマネージャを取得します。
		/// </summary>
		private readonly CTaskManager taskManager;

		/// <summary>
		/// 次のステージを取得します。
		/// </summary>
		protected abstract IState nextStage
		{
			get;
		}

		/// <summary>
		/// ステージロゴの矩形を取得します。
		/// </summary>
		public abstract Rectangle stageLogoRect
		{
			get;
		}

		/// <summary>
		/// BGM を設定します。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="index">BGM の種類。</param>
		protected void changeBGM(CStageManager entity, EAudioIndex index)
		{
			IAudio audio = CGame.bgm;
			string assetName = index.getAsset();
			// The current track is stopped immediately rather than faded, so the new track
			// replaces it without overlap.
			audio.stop(AudioStopOptions.Immediate);
			audio.play(assetName);
			// The asset name is stored on the stage manager, which keeps the current BGM available
			// outside this state.
			entity.bgmAssetName = assetName;
			aiBGMTitleView.text = "MUSIC : " + index.getTitle();
			// Entering the fade state makes the new title show up each time the BGM changes.
			aiBGMTitleView.nextState = CStateFade.attack;
		}
		protected void showStageLogo()
		{
			// Moving the logo entity into its AI state shows the logo; nothing appears until this
			// is called.
			aiStageLogo.nextState = CAIStageLogo.attack;
		}

		protected void vanishEnemyAndShot()
		{
			// Each enemy is passed to CEnemyManager.allKill, each enemy shot to
			// CShotManager.changeItem, and each enemy laser is disposed through IDisposable.
			mgrEnemy.ForEach(CEnemyManager.allKill);
			CShotManager.enemy.ForEach(CShotManager.changeItem);
			CLaserManager.enemy.ForEach(e =>
			{
				((IDisposable)e).Dispose();
			});
		}

		/// <summary>
		/// コルーチンを取得します。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		protected abstract IEnumerator coStage(CStageManager entity, CCoRoutineManager mgr);

		/// <summary>
		/// エンティティの初期化時に1度だけ実行されます。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="privateMembers">プライベートメンバ。</param>
		public override void setup(CStageManager entity, object privateMembers)
		{
			// A fresh seed is drawn, kept in CVolatileData.seed, and then used to reset
			// CStaticRandom, so the value that seeded this stage stays recorded.
			int seed = CStaticRandom.random.Next();
			CVolatileData.seed = seed;
			CStaticRandom.reset(seed);
			CCoRoutineManager mgr = entity.coRoutineManager;
			CGame.timeViewer?.resetCounter();
			// The subclass's stage script becomes a coroutine. update treats the stage as finished
			// once the coroutine manager is empty.
			mgr.Add(coStage(entity, mgr));
			CPlayer.instance.isEnabledShotAndBomb = true;
			taskManager.Add(aiStageLogo);
			taskManager.Add(aiBGMTitleView);
			// changeBGM runs after the title font joins the task manager, so the title's fade
			// state is updated from the first frame.
			changeBGM(entity, bgm);
			CStageResult.instance.stop();
			// Only the timestamp and an empty name are set at start; the remaining result fields
			// are filled in when the stage ends.
			CVolatileData.currentStageResult.timestamp = DateTime.Now;
			CVolatileData.currentStageResult.name = string.Empty;
			// The counter restarts here, so the counter stored in the result on completion
			// measures frames spent in this stage.
			entity.resetCounter();
			CPlayer.instance.gotoHomePosition();
		}

		/// <summary>
		/// 演算を行います。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="privateMembers">プライベートメンバ。</param>
		/// <param name="gameTime">このフレームのゲーム内時間。</param>
		public override void update(CStageManager entity, object privateMembers, GameTime gameTime)
		{
			// Logo and title run before the stage script on each frame.
			taskManager.update(gameTime);
			var mgrCoroutine = entity.coRoutineManager;
			mgrCoroutine.update(gameTime);
			// An empty coroutine manager means the stage script has run to its end.
			if (mgrCoroutine.Count == 0)
			{
				CBGModelManager.instance.ForEach(e => e.nextState = CState.empty);
				// In practice mode the manager moves to the empty state instead of the subclass's
				// next stage, so only one stage is played.
				entity.nextState = CAIStateMain.instance.practice ? CState.empty : nextStage;
				CVolatileData.currentStageResult.counter = entity.counter;
				CVolatileData.currentStageResult.difficulty = CVolatileData.difficulty;
				CVolatileData.currentStageResult.id = entity.stageId;
				CVolatileData.currentStageResult.playerType = CPlayer.instance.type;
				CVolatileData.currentStageResult.score = CVolatileData.score;
				// The finished result is appended to the stage history and the result data is
				// saved right away.
				CGame.resultData.data.stageHistory.Add(CVolatileData.currentStageResult);
				CGame.resultData.save();
			}
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="privateMembers">プライベートメンバ。</param>
		/// <param name="gameTime">このフレームのゲーム内時間。</param>
		public override void draw(CStageManager entity, object privateMembers, GameTime gameTime)
		{
			taskManager.draw(gameTime);
		}

		/// <summary>
		/// エンティティの消去時に１度だけ実行されます。
		/// </summary>
		/// <param name="entity">ステートを実行するエンティティ。</param>
		/// <param name="privateMembers">プライベートメンバ。</param>
		/// <param name="nextState">次のステートへの移行を指定します。</param>
		public override void teardown(CStageManager entity, object privateMembers, IState nextState)
		{
			// Camera path and fog animation are shared singletons, so they are reset here to keep
			// the next stage from starting in this stage's state.
			CCameraPath.instance.reset();
			CFogAnimation.instance.reset();
			// After disposal the task manager is also moved to the default state, and gradation
			// mode is switched off on the title font.
			taskManager.Dispose();
			taskManager.nextState = CStateDefault.instance;
			aiBGMTitleView.gradationMode = false;
		}
	}
}
