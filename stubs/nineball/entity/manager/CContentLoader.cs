// 作者のフレームワーク brarozo.nineball の代役（コンテンツを数フレームに分けて読み込むエンティティ）。ゲームの呼び出し方から書いたもの。
using System.Collections.Generic;
using brarozo.nineball.data.content;

namespace brarozo.nineball.entity.manager
{
	/// <summary>
	/// キャッシュの一覧を1フレームあたりloadPerFrame個ずつ読み込むエンティティ。
	/// 状態はIState&lt;CContentLoader, CContentLoader.CPrivateMembers&gt;です。
	/// </summary>
	public class CContentLoader : CEntity
	{
		/// <summary>読み込みの進み具合。</summary>
		public sealed class CPrivateMembers
		{
			/// <summary>読み込む対象。</summary>
			public List<ICache> target = new List<ICache>();

			/// <summary>読み込み済みの数。</summary>
			public int loaded;

			/// <summary>1フレームあたりの読み込み数。</summary>
			public int loadPerFrame = 1;
		}

		public CContentLoader() : base(null, new CPrivateMembers()) { }

		/// <summary>1フレームあたりの読み込み数。</summary>
		public int loadPerFrame
		{
			get { return ((CPrivateMembers)privateMembers).loadPerFrame; }
			set { ((CPrivateMembers)privateMembers).loadPerFrame = value; }
		}

		/// <summary>読み込む対象を設定し、最初から読み込み直します。</summary>
		public void setTarget(List<ICache> target)
		{
			CPrivateMembers p = (CPrivateMembers)privateMembers;
			p.target = target;
			p.loaded = 0;
		}
	}
}

namespace brarozo.nineball.state.manager
{
	using brarozo.nineball.entity.manager;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 毎フレームloadPerFrame個ずつ読み込み、全部読み終えたら空の状態へ移る状態。
	/// </summary>
	public sealed class CStateContentLoader : CState<CContentLoader, CContentLoader.CPrivateMembers>
	{
		public static readonly IState<CContentLoader, CContentLoader.CPrivateMembers> instance = new CStateContentLoader();

		private CStateContentLoader() { }

		public override void update(CContentLoader entity, CContentLoader.CPrivateMembers privateMembers, GameTime gameTime)
		{
			for (int i = privateMembers.loadPerFrame; --i >= 0 && privateMembers.loaded < privateMembers.target.Count; )
			{
				privateMembers.target[privateMembers.loaded++].load();
			}
			if (privateMembers.loaded >= privateMembers.target.Count)
			{
				entity.nextState = CState.empty;
			}
		}
	}
}
