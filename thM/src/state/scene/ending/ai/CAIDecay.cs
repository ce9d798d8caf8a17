using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.scene.ending.ai {

	/// <summary>
	/// “続き”表示フェーズを表すAIステートです。
	/// </summary>
	/// <remarks>
	///   シングルトンです。
	/// </remarks>
	internal sealed class CAIDecay : CState<CEntity, CAITalkProgress> {

		// フィールド -----

		/// <summary>インスタンスを取得します。</summary>
		public static readonly IState<CEntity, CAITalkProgress> instance =
			new CAIDecay();

		// コンストラクタ -----

		/// <summary>
		/// デフォルトコンストラクタです。
		/// </summary>
		private CAIDecay() {
		}

		// メソッド -----

		/// <summary>
		/// 初期化しステートを成立させます。
		/// </summary>
		/// <param name="entity">エンティティです。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバです。</param>
		public override void setup(CEntity entity, CAITalkProgress privateMembers) {
			// Restarting the counter means any counter-based timing in this phase starts from
			// zero.
			entity.resetCounter();
		}

		/// <summary>
		/// 更新処理を実装します。
		/// </summary>
		/// <param name="entity">実体エンティティです。</param>
		/// <param name="privateMembers">privateメンバ変数です。</param>
		/// <param name="gameTime">現在のシーンの時間情報です。</param>
		public override void update(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime) {
			// There is no timeout: the phase stays here, drawing nothing, for as long as
			// terminalNext is false.
			if (privateMembers.terminalNext) {
				// The fade-out is the only state this phase can lead to.
				entity.nextState = CAIFadeOut.instance;
			}
		}

		/// <summary>
		/// 描画処理を実装します。
		/// </summary>
		/// <param name="entity">現在のステートを成り立たせているエンティティです。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバです。</param>
		/// <param name="gameTime">現在のシーンの時間情報です。</param>
		public override void draw(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime) {
		}

		/// <summary>
		/// 破棄しステートを解消します。
		/// </summary>
		/// <param name="entity">エンティティです。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバです。</param>
		/// <param name="nextState">次のステートです。</param>
		public override void teardown(CEntity entity, CAITalkProgress privateMembers, IState nextState) {
		}
	}
}
