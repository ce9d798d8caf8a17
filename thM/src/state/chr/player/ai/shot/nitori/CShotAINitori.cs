using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;

namespace brarozo.thM.state.chr.player.ai.shot.nitori
{
	/// <summary>
	/// ニトリショットAI状態
	/// </summary>
	sealed class CShotAINitori : CAIShotBase
	{
		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CShotAINitori();

		/// <summary>
		/// ニトリショットAI状態オブジェクトを生成します。
		/// </summary>
		private CShotAINitori() { }

		/// <summary>
		/// ショットを実行する状態
		/// </summary>
		protected override IState shotState { get { return CShotAIFire.instance; } }

		/// <summary>
		/// ボム状態に移行します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="gameTime">経過時間</param>
		protected override void bomb(CEntity entity, GameTime gameTime)
		{
			// This only queues the bomb state as the bomb AI's next state. It does not switch that
			// state here.
			player.aiBomb.nextState = CBombAIMain.instance;
		}
	}
}
