using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.scene.initialize {
	/// <summary>
	/// 初期化画面の各段階の基底クラス。
	/// </summary>
	internal abstract class CAIBase : IState {
		
		#region フィールド
		
		/// <summary>
		/// 処理開始時のログメッセージ。
		/// </summary>
		private readonly string begin;

		/// <summary>
		/// 処理完了時のログメッセージ。
		/// </summary>
		private readonly string final;
		
		#endregion
		
		#region プロパティ
		
		/// <summary>
		/// 次ステートを取得します。
		/// </summary>
		public abstract IState nextState { get; }
		
		#endregion
		
		#region コンストラクタ

		/// <summary>
		/// 新しく生成された brarozo.thM.state.scene.initialize.CAIBase クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="description">処理内容の簡易説明。</param>
		public CAIBase(string description) {
			// Both messages are built once, here. A null description leaves only the start and
			// finish suffixes.
			begin = string.Format("{0}開始...", description);
			final = string.Format("{0}完了。", description);
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 独立処理を行います。
		/// UPDATE操作前には必ず呼び出されます。
		/// </summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">
		/// エンティティ種別依存メンバ。
		/// 独立処理を行わない場合はnull。
		/// </param>
		public virtual void setup(IEntity entity, object privateMembers) {
			// The start message is logged before initialize runs, so it still appears if
			// initialize throws.
			CLogger.add(begin);
			initialize();
		}

		/// <summary>
		/// 所定の初期化処理を行います。
		/// </summary>
		public abstract void initialize();

		/// <summary>
		/// 状態更新を行います。
		/// </summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">
		/// エンティティ種別依存メンバ。
		/// 独立処理を行わない場合はnull。
		/// </param>
		/// <param name="gameTime">ゲーム内時間インスタンス。</param>
		public virtual void update(IEntity entity, object privateMembers, GameTime gameTime) {
			// Every update passes control to nextState, so each stage ends after one update. A
			// stage that needs more frames must override this.
			entity.nextState = nextState;
		}

		/// <summary>
		/// 画面描画を行います。
		/// </summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">
		/// エンティティ種別依存メンバ。
		/// 独立処理を行わない場合はnull。
		/// </param>
		/// <param name="gameTime">ゲーム内時間インスタンス。</param>
		public virtual void draw(IEntity entity, object privateMembers, GameTime gameTime) { }
		
		/// <summary>
		/// 独立後処理を行います。
		/// </summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">
		/// エンティティ種別依存メンバ。
		/// 独立処理を行わない場合はnull。
		/// </param>
		/// <param name="nextState">次ステート。</param>
		public virtual void teardown(IEntity entity, object privateMembers, IState nextState) {
			// Overrides should call this so each start message gets its matching finish message.
			CLogger.add(final);
		}
		
		#endregion
	}
}
