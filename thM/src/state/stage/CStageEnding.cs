using System.Collections;
using brarozo.nineball.data;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.stage {
	/// <summary>
	///   エンディングシーン　情報の実装です。
	/// </summary>
	/// <remarks>
	///   シングルトン。
	/// </remarks>
	internal sealed class CStageEnding : CStageBase {

		// プロパティ -----

		/// <summary>次のステートを取得します。</summary>
		protected override IState nextStage {
			// The ending is the last stage, so there is no following stage.
			get { return empty; }
		}

		// フィールド -----

		/// <summary>インスタンスを取得します。</summary>
		public static readonly IState<CStageManager, object> instance = new CStageEnding();

		// コンストラクタ -----

		/// <summary>
		///   デフォルトコンストラクタ。
		/// </summary>
		private CStageEnding() : base(EAudioIndex.BGM_Tr14) {
		}

		// メソッド -----

		/// <summary>
		///   ステージの名前を画面に表示するのに使用する<see cref="Rectangle"/>を取得します。
		/// </summary>
		public override Rectangle stageLogoRect {
			// A fixed 480x102 region whose top-left corner is at (512, 226).
			get { return new Rectangle(512, 226, 480, 102); }
		}

		/// <summary>
		///   初期化しステートを成立させます。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		public override void setup(CStageManager entity, object privateMembers) {
			// Assigned before base.setup so the base setup already runs with this stage's id.
			entity.stageId = 999;
			base.setup(entity, privateMembers);

		}

		/// <summary>
		///   ステージ固有の挙動を行うコルーチン。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="mgr">コルーチンの働きを制御するコルーチンマネージャ。<paramref name="entity"/>の所有下。</param>
		/// <returns><see cref="IEnumerator"/>。</returns>
		protected override IEnumerator coStage(CStageManager entity, CCoRoutineManager mgr) {
			// Yields three times and then ends; this stage adds no behaviour of its own.
			yield return null;
			yield return null;
			yield return null;
		}
	}
}
