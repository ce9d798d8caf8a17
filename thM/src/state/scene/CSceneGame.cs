/*
 * Gameplay scene. setup picks the player state from the player menu and registers every game
 * manager with localTaskManager, adding the background and fog only when the preferences allow. It
 * also resets volatile data and starts a run record. Each frame, update staggers manager cleanups
 * and steps activeTask, which pause and resume switch between localTaskManager and the pause
 * entity. It leaves for the title, ending or to-be-continued scene once the stage stops playing.
 * teardown fills in the run record, resets the stage manager, camera and fog for the next play,
 * and saves the results.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.animation;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.input;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager;
using brarozo.nineball.util;
using brarozo.nineball.util.collection;
using brarozo.nineball.util.storage;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.core;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.move.boss;
using brarozo.thM.state.menu.pause;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.menu.title.game;
using brarozo.thM.state.scene.ending;
using brarozo.thM.state.scene.tobecontinued;
using brarozo.thM.state.scene.title;
using brarozo.thM.state.stage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using brarozo.thM.data;
using brarozo.thM.data.durable;

namespace brarozo.thM.state.scene {

	/// <summary>
	///   ゲーム画面の実装です。
	/// </summary>
	/// <remarks>
	///   シングルトン。
	/// </remarks>
	internal sealed class CSceneGame : CSceneBase {

		// 変数 -----

		/// <summary>現在のタスクマネージャです。</summary>
		private ITask activeTask;

		/// <summary>前のキーボードの状態です。</summary>
		private KeyboardState prevKeyboardState;

		/// <summary>ポーズ画面のエンティティです。</summary>
		private readonly CEntity aiPause;

		/// <summary>インターバルフレーム</summary>
		private int interval;

		/// <summary>このプレイでプレイしていた累積秒数</summary>
		private ulong prevPlayTime;

		// 変数 -----

		/// <summary>スピードアップ回数です。</summary>
		private int repeat = 1;

		/// <summary>
		/// Entry 5's push opens the pause menu.
		/// </summary>
		private readonly IList<SInputInfo> inputData = ((CInputEmptyAdapter)CInput.instance.collection).buttonList;

		// コンストラクタ -----

		/// <summary>
		///   デフォルトコンストラクタ。
		/// </summary>
		private CSceneGame() : base("ゲーム") {
			activeTask = localTaskManager;
			// A single pause entity is created here and reused for every pause.
			aiPause = new CEntity(null, this);
		}

		// フィールド -----

		/// <summary>インスタンスを取得します。</summary>
		public static readonly CSceneGame instance = new CSceneGame();

		// メソッド -----

		/// <summary>
		///   初期化しステートを成立させます。
		/// </summary>
		/// <param name="entity">エンティティです。</param>
		/// <param name="privateMembers"><i>entity</i>オーナーのプライベートメンバです。</param>
		public override void setup(CEntity entity, CGame privateMembers) {
			// The player menu's selected index is converted to EPlayer through ushort.
			CPlayer.instance.nextState = EPlayerExtension.getState
				((EPlayer) (ushort) CAISelectPlayer.instance.selected);
			CPreferenceData preference = CGame.preferenceData.data;
			// Fog is added only together with the background, because it sits inside the
			// background check.
			if (preference.isEnabledBackground) {
				localTaskManager.Add(CBGModelManager.instance);
				localTaskManager.Add(CCameraPath.instance);
				if (preference.isEnabledFog) {
					localTaskManager.Add(CFogAnimation.instance);
				}
			}
			localTaskManager.Add(CPlayer.instance);
			localTaskManager.Add(CFrame.instance);
			localTaskManager.Add(CGauge.instance);
			localTaskManager.Add(CStageResult.instance);
			localTaskManager.Add(CEventManager.instance);
			localTaskManager.Add(CStageManager.instance);
			localTaskManager.Add(CItemManager.instance);
			localTaskManager.Add(CGizmoManager.instance);
			localTaskManager.Add(CEnemyManager.enemy);
			localTaskManager.Add(CEnemyManager.shadow);
			localTaskManager.Add(CLaserManager.player);
			localTaskManager.Add(CLaserManager.enemy);
			localTaskManager.Add(CShotManager.player);
			localTaskManager.Add(CShotManager.enemy);
			localTaskManager.Add(CAIManager.instance);
			// This runs whether or not the background task was registered.
			CBGModelManager.instance.initialize(privateMembers.GraphicsDevice,
				CGame.sprite.resolution.convertRectangle(CFrame.instance.fieldArea));
			CVolatileData.reset();
			entity.resetCounter();
			// update sets the total as this snapshot plus the frame counter rather than adding per
			// frame. For example, a stored 5000 and counter 300 give 5300.
			prevPlayTime = CGame.resultData.data.totalPlayTime;
			// The record starts with an empty name. teardown reads it back with peekLast and fills
			// in the results.
			SRunThrough runThrough = new SRunThrough {
				                                         difficulty = CVolatileData.difficulty,
				                                         playerType = (EPlayer) (ushort) CAISelectPlayer.instance.selected,
				                                         timestamp = DateTime.Now,
				                                         name = string.Empty
			                                         };
			CGame.resultData.data.throughHistory.replaceLast(runThrough, true);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		///   更新処理を実装します。
		/// </summary>
		/// <param name="entity">実体エンティティです。</param>
		/// <param name="privateMembers">privateメンバ変数です。</param>
		/// <param name="gameTime">このシーンでの時間情報です。</param>
		public override void update(CEntity entity, CGame privateMembers, GameTime gameTime) {
			// Spreads the cleanups over a 240-frame cycle so only one manager is cleaned per
			// frame. For example, counter 60 and 300 both clean the gizmos.
			switch (entity.counter % 240) {
				case 0:
					CShotManager.enemy.cleanup();
					break;
				case 60:
					CGizmoManager.instance.cleanup();
					break;
				case 120:
					CAIManager.instance.cleanup();
					break;
				case 180:
					CItemManager.instance.cleanup();
					break;
			}
			// With interval 0, the tasks step every frame; with 1, they step only on even
			// counters, so play runs at half speed. repeat 2 steps twice per frame.
			if ((entity.counter & interval) == 0) {
				for (int i = repeat; --i >= 0; ) {
					activeTask.update(gameTime);
					// Pausing is checked only while gameplay is active, so input during the pause
					// does not pause again. After pause, any remaining repeat step updates the
					// pause entity instead.
					if (activeTask == localTaskManager &&
					    (inputData[5].push || CGuideWrapper.instance.IsVisible)) {
						pause(CAIPause.instance);
						CGame.se.play(EAudioIndex.pause.getAsset());
					}
					// A trial build always ends at the to-be-continued scene. Otherwise the ending
					// flag chooses the ending scene, and anything else returns to the title.
					if (!CStageManager.instance.playing) {
						IState next = CSceneTitle.instance;
						if (CReleaseData.trial) {
							next = CSceneToBeContinued.instance;
						}
						else if(CStageManager.instance.ending){
							next = CSceneEnding.instance;							
						}
						entity.nextState = next;
					}
				}
			}
			CGame.resultData.data.totalPlayTime = prevPlayTime + (ulong)entity.counter;
		}

		/// <summary>
		///   描画処理を実装します。
		/// </summary>
		/// <param name="entity">実体エンティティです。</param>
		/// <param name="privateMembers">privateメンバ変数です。</param>
		/// <param name="gameTime">このシーンでの時間情報です。</param>
		public override void draw(CEntity entity, CGame privateMembers, GameTime gameTime) {
			base.draw(entity, privateMembers, gameTime);
			// Drawn after the gameplay so the pause menu appears above it.
			aiPause.draw(gameTime);
		}

		/// <summary>
		///   破棄しステートを解消します。
		/// </summary>
		/// <param name="entity">エンティティです。</param>
		/// <param name="privateMembers"><i>entity</i>オーナーのプライベートメンバです。</param>
		/// <param name="nextState">次のステートです。</param>
		public override void teardown(CEntity entity, CGame privateMembers, IState nextState) {
			// The record is read, updated and written back with replaceLast so that the history
			// holds the results.
			SRunThrough runThrough = CGame.resultData.data.throughHistory.peekLast(true);
			runThrough.continueCount = CVolatileData.continueCount;
			runThrough.counter = entity.counter;
			runThrough.score = CVolatileData.score;
			CGame.resultData.data.throughHistory.replaceLast(runThrough, true);
			CAISpellBGBase.bonus = 0;
			// Puts activeTask back on localTaskManager before base.teardown.
			resume();
			// The current stage is captured before base.teardown so practice can return to the
			// same stage.
			IState lastState = CStageManager.instance.currentState;
			base.teardown(entity, privateMembers, nextState);
			CCameraPath.instance.nextState =
				CStateAnimation<CPD.camerapath.CCameraPathData, CPD.camerapath.CCameraPathData.SCameraData>.instance;
			CFogAnimation.instance.nextState =
				CStateAnimation<CPD.camerapath.CFogAnimationData, CPD.camerapath.CFogAnimationData.SFogData>.instance;
			// Extra play resets to stage 7 and normal play to stage 1. Practice keeps the stage it
			// was on.
			if (CAIStateMain.instance.extra) {
				lastState = CStage7.instance;
			} else if (!CAIStateMain.instance.practice) {
				lastState = CStage1.instance;
			}
			CStageManager.instance.nextState = lastState;
			// Practice runs are removed from the history after being filled in, so they are not
			// kept.
			if (CAIStateMain.instance.practice) {
				CGame.resultData.data.throughHistory.pop(true);
			}
			CGame.resultData.save();
		}

		/// <summary>
		///   ゲーム画面を一時停止します。
		/// </summary>
		/// <param name="state">一時停止中のAIステートです。</param>
		public void pause(IState state) {
			activeTask = aiPause;
			aiPause.nextState = state;
			CGame.bgm.pause(CStageManager.instance.bgmAssetName);
		}

		/// <summary>
		///   ゲーム画面の一時停止を解除します。
		/// </summary>
		public void resume() {
			aiPause.Dispose();
			activeTask = localTaskManager;
		}

		/// <summary>
		///   チート処理を行います。
		/// </summary>
		/// <param name="entity">成立しているステートのエンティティ。</param>
		[Conditional("チート")]
		private void cheat(CEntity entity) {
			// Because of the Conditional attribute, calls to this method are compiled only when
			// the "チート" symbol is defined.
			KeyboardState keyboardState = Keyboard.GetState();
			if (push(keyboardState, Keys.F12)) {
				// Toggles invincibility: if already invincible, a duration of 1 ends it almost at
				// once; otherwise it lasts 10800 frames.
				CPlayer.instance.startInvincible(CPlayer.instance.invincible ? 1 : 10800);
			}
			if (push(keyboardState, Keys.F1)) {
				entity.nextState = CSceneEnding.instance;
			}
			if (push(keyboardState, Keys.F4)) {
				CPlayer.instance.bomb++;
			}
			if (push(keyboardState, Keys.F5)) {
				CPlayer.instance.life += 1;
			}
			if (push(keyboardState, Keys.F6)) {
				CEnemyManager.enemy.ForEach(_ =>
				{
					CCharacter e = (CCharacter) _;
					// Each enemy loses 5% of its maximum life per press; for example, maxLife 1000
					// removes 50.
					e.life -= (int)(e.maxLife * 0.05f);
				});
			}
			if (push(keyboardState, Keys.F7)) {
				CPlayer.instance.power -= 16;
			}
			if (push(keyboardState, Keys.F8)) {
				CPlayer.instance.power += 16;
			}
			bool left = push(keyboardState, Keys.F9);
			bool center = push(keyboardState, Keys.F10);
			bool right = push(keyboardState, Keys.F11);
			if (left || center || right) {
				int direction = 0;
				if (!center) {
					direction -= left ? 1 : 0;
					direction += right ? 1 : 0;
				}
			}
			// Saving the state lets push detect the next key press as a new one.
			prevKeyboardState = keyboardState;
		}

		/// <summary>
		///   キーを押下したかどうかを取得します。
		/// </summary>
		/// <param name="keyboardState">現在のキーボードの状態。</param>
		/// <param name="key">チェックするキー。</param>
		/// <returns>対象のキーが押下されたならば<c>true</c>。</returns>
		private bool push(KeyboardState keyboardState, Keys key) {
			// True only on the frame the key goes from up to down, so holding a key triggers once.
			return !prevKeyboardState.IsKeyDown(key) && keyboardState.IsKeyDown(key);
		}

		/// <summary>
		///   音程を上下させます。
		/// </summary>
		/// <param name="direction">音程の上下方向です。負数指定で速く、正数指定で遅くします。</param>
		[Conditional("チート")]
		private void pitch(int direction) {
			// -1 steps on even frames only (half speed), 0 is normal, and 1 steps twice per frame.
			switch (direction) {
				case -1:
					interval = 1;
					repeat = 1;
					break;
				case 0:
					interval = 0;
					repeat = 1;
					break;
				case 1:
					interval = 0;
					repeat = 2;
					break;
			}
			if (CGame.bgm.engine != null) {
				// Shifts the direction to 0, 1 or 2 for the sound engine's "Pitch" variable.
				CGame.bgm.engine.SetGlobalVariable("Pitch", direction + 1);
			}
		}
	}
}
