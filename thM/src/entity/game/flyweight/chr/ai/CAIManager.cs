using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.CL.entity.fryweight;

namespace brarozo.thM.entity.game.flyweight.chr.ai {
	/// <summary>
	/// 敵機のAI記憶エンティティを管理するクラスです。
	/// </summary>
	internal sealed class CAIManager : CFlyweight<CVariableOwner> {
		#region フィールド

		/// <summary>
		/// 敵機のAI記憶エンティティの管理を行うインスタンスを取得します。
		/// </summary>
		/// <value>敵機のAI記憶エンティティの管理を行うインスタンス。</value>
		public static readonly CAIManager instance = new CAIManager();

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="CAIManager"/>の新しいインスタンスを初期化します。
		/// </summary>
		private CAIManager() : base(() => new CVariableOwner())
		{
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 指定された状態を用いてエンティティを作成します。
		/// </summary>
		/// <param name="state">状態。</param>
		/// <param name="owner">保有者。</param>
		/// <returns>作成されたエンティティ。</returns>
		public CVariableOwner create(IState state, IEntity owner)
		{
			// owner is assigned only after create(state) returns, so code run inside that call
			// cannot rely on it. States such as TimedAiSwitch cast owner to CEnemy.
			CVariableOwner result = create(state);
			result.owner = owner;
			return result;
		}

		#endregion
	}
}
