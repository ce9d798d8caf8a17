/*
 * Singleton flyweight factory for CCharacter entities. The base starts in the threading flyweight
 * state, and createInstance builds a new CCharacter whenever the pool needs one. create adds an
 * entity with the given state and places it at pos. Dispose puts the threading state back as
 * nextState.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.entity.manager;
using Microsoft.Xna.Framework;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.manager;

namespace brarozo.thM.entity.game.flyweight
{
	/// <summary>
	/// フライウェイトなギズモを生成するクラス。
	/// </summary>
	internal sealed class CGizmoManager : CFlyweightFactory
	{
		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		/// <remarks>
		/// このクラスは.NETのシングルトンの性質を持っています。
		/// </remarks>
		public static readonly CGizmoManager instance = new CGizmoManager();

		/// <summary>
		/// このクラスのインスタンスを初期化します。
		/// </summary>
		private CGizmoManager()
			: base(CStateFlyweightWithThreading.instance)
		{
			createInstance = () =>
			{
				return new CCharacter();
			};
		}

		/// <summary>
		/// 空で初期化するIFactoryののStateに置き換えます。
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			nextState = CStateFlyweightWithThreading.instance;
		}

		/// <summary>
		/// エンティティを生成します。
		/// </summary>
		/// <param name="state">エンティティが利用するステート。null不可。</param>
		/// <param name="pos">エンティティが表示される画面上の位置。</param>
		public CCharacter create(IState state, Vector2 pos)
		{
			// The cast holds because createInstance only ever yields CCharacter.
			CCharacter result = (CCharacter)Add(state);
			result.position = pos;
			return result;
		}

	}	// CGizmoManager {}

}	// brarozo.thM.entity.game.flyweight {}
