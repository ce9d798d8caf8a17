/*
 * Brings the game up. setup configures the content root, the random seed and the thread pool. It
 * then points a private initializer entity at a chain of states: environment capabilities, then
 * XNA capabilities, then deserialization, each already linked to its successor. update and draw
 * only forward to that entity. When the initializer changes to the empty state, the handler
 * switches the scene to the credit screen. teardown adds the release tag and version to the window
 * title, logs the capability report and disposes the initializer.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using brarozo.nineball.data;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.state;
using brarozo.nineball.state.misc;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.nineball.util.thread;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.scene.credit;

namespace brarozo.thM.state.scene.initialize
{
	/// <summary>
	/// ゲーム初期化画面を表わすシーンです。
	/// </summary>
	internal sealed class CSceneInitialize : CState<CEntity, CGame>
	{
		#region 隠しフィールド
		/// <summary>
		/// 各種インスタンスを初期化するAI
		/// </summary>
		private CEntity aiInitializer = new CEntity();
		#endregion

		#region フィールド
		/// <summary>
		/// シーンのインスタンス
		/// </summary>
		public static readonly IState instance = new CSceneInitialize();
		#endregion

		#region コンストラクタ
		/// <summary>
		/// シーンを初期化します。
		/// </summary>
		private CSceneInitialize() { }
		#endregion

		#region メソッド
		#region 更新関連
		#region setup
		/// <summary>
		/// 状態の開始時に実行する処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		public override void setup(CEntity entity, CGame privateMembers)
		{
			CLogger.add("初期化を開始します...");
			entity.allowSameState = true;
			// ContentManagerのルートディレクトリを文字列から取得
			CGame.instance.Content.RootDirectory = Properties.Resources.DIR_CONTENT;
			// 簡易乱数の種を設定
			CStaticRandom.reset(634);
			// スレッドプールの設定
			CThreadPool.wait = 1;
			CThreadPool.interval = 100;
			// Pool threads run above normal priority.
			CThreadPool.priority = ThreadPriority.AboveNormal;
			// The chain is wired from its last link backwards. The XNA check leads to
			// deserialization, the environment check leads to the XNA check, and the initializer
			// enters the environment check first.
			CStateCapsXNA.instance.nextState = CAIDeserialize.instance;
			CStateCapsEnvironment.instance.nextState = CStateCapsXNA.instance;
			aiInitializer.nextState = CStateCapsEnvironment.instance;
			// CPUのコア数分スレッド数確保
			CThreadPool.count = Environment.ProcessorCount;
			// 初期化が終わったらクレジット画面へ
			aiInitializer.changedState += onInitializerChanged;
			// From here on, work given to CThreadPoolWrapper goes to CThreadPool.pushTask. This
			// happens after the pool size has been set from the core count.
			CThreadPoolWrapper.activeThreadPool = CThreadPool.pushTask;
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
			CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			// The scene itself does nothing per frame; all progress comes from the initializer's
			// state chain.
			aiInitializer.update(gameTime);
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
			CEntity entity, CGame privateMembers, GameTime gameTime)
		{
			aiInitializer.draw(gameTime);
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
			CEntity entity, CGame privateMembers, IState nextState)
		{
			// Appends a space, then "TRIAL" for trial builds, then the version. A trial build gets
			// " TRIAL" followed by the version, and any other build gets just a space and the
			// version.
			CGame.instance.Window.Title += string.Format(" {0}{1}",
				CReleaseData.trial ? "TRIAL" : "", CGame.version);
			// The XNA capability report is logged before the final start message.
			CLogger.add(CStateCapsXNA.instance.report);
			CLogger.add("全ての初期化が完了しました。ゲームを起動します...");
			aiInitializer.Dispose();
		}
		#endregion
		/// <summary>
		/// 各種インスタンスを初期化するAIの状態が変化したときに実行するイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">CEntityの状態変更イベント情報</param>
		private void onInitializerChanged(object sender, CEventChangedState e)
		{
			// Only the change to the empty state, which ends the chain, moves the game to the
			// credit scene. Changes between the intermediate states are ignored.
			if(e.next == empty)
			{
				#region ゲームScene移行
				CGame.instance.scene.nextState = CSceneCredit.instance;
				#endregion
			}
		}
		#endregion
	}
}
