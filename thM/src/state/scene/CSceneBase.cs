using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.nineball.util;
using brarozo.thM.core;
using Microsoft.Xna.Framework;
using System;

namespace brarozo.thM.state.scene
{
	/// <summary>
	/// シーンを構成する際の基底クラスです。
	/// </summary>
	internal abstract class CSceneBase : CState<CEntity, CGame>
	{
		/// <summary>
		/// シーン名。
		/// </summary>
		public readonly string sceneName;

		/// <summary>
		/// このシーンだけで使用するタスクマネージャ。
		/// </summary>
		protected readonly CTaskManager localTaskManager = new CTaskManager();

		/// <summary>
		/// CSceneBase クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="sceneName">シーン名。</param>
		protected CSceneBase( string sceneName )
			: base()
		{
			this.sceneName = sceneName;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		public override void setup( CEntity entity, CGame privateMembers )
		{
			CLogger.add( sceneName + "シーンを開始します。" );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			// Every task added to the scene is updated and drawn through this one manager.
			localTaskManager.update( gameTime );
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw( CEntity entity, CGame privateMembers, GameTime gameTime )
		{
			localTaskManager.draw( gameTime );
		}

		/// <summary>
		/// 破棄処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers"><see cref="CEntity"/>クラスのプライベートメンバ。</param>
		/// <param name="nextState">予約されていた <c>IState</c> オブジェクト</param>
		public override void teardown( CEntity entity, CGame privateMembers, IState nextState )
		{
			// The manager is disposed and then put back in the default state, so the same instance
			// can be set up again.
			localTaskManager.Dispose();
			localTaskManager.nextState = CStateDefault.instance;
			// Forces a collection at the scene change, after the scene's tasks are released.
			GC.Collect();
			CLogger.add( sceneName + "シーンを終了しました。" );
		}
	}
}
