// 作者のフレームワーク brarozo.nineball の代役（再利用するエンティティのプール）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections;
using System.Collections.Generic;
using brarozo.nineball.state;

namespace brarozo.nineball.entity.manager
{
	/// <summary>
	/// エンティティを使い回すフライウェイトファクトリ。状態はIState&lt;CFlyweightFactory, List&lt;IEntity&gt;&gt;で、
	/// 非公開メンバはプール全体（未使用のものも含む）のリストです。
	/// 空の状態で次状態の予約もないエンティティを未使用とみなして再利用します。
	/// </summary>
	public class CFlyweightFactory : CEntity
	{
		/// <summary>何もしないが「使用中」として扱われる予約状態。</summary>
		public static readonly IState reserved = new CState<IEntity, object>();

		/// <summary>空の状態で、次状態の予約もないかどうか。</summary>
		private static readonly Predicate<IEntity> unused = e => e.currentState == CState.empty && e.nextState == null;

		/// <summary>プール。</summary>
		private readonly List<IEntity> pool;

		/// <summary>プールが足りないときにエンティティを作るデリゲート。</summary>
		public Func<IEntity> createInstance { get; set; }

		public CFlyweightFactory(IState firstState) : base(firstState, new List<IEntity>())
		{
			pool = (List<IEntity>)privateMembers;
		}

		/// <summary>プール内の（未使用のものを含む）エンティティの数。</summary>
		public int Count
		{
			get { return pool.Count; }
		}

		/// <summary>プール内のエンティティ。</summary>
		public IEntity this[int index]
		{
			get { return pool[index]; }
		}

		/// <summary>未使用のエンティティをプールから外します。</summary>
		public void cleanup()
		{
			lock (((ICollection)pool).SyncRoot)
			{
				pool.RemoveAll(unused);
			}
		}

		/// <summary>
		/// 未使用のエンティティ（なければ新しく作ったもの）に状態を予約して返します。
		/// 状態は次の更新で有効になります。
		/// </summary>
		public IEntity Add(IState state)
		{
			lock (((ICollection)pool).SyncRoot)
			{
				IEntity result = pool.Find(unused);
				if (result == null)
				{
					result = createInstance();
					pool.Add(result);
				}
				result.nextState = state;
				return result;
			}
		}

		/// <summary>使用中のエンティティをすべて破棄して未使用にし、空の状態にします。</summary>
		public override void Dispose()
		{
			lock (((ICollection)pool).SyncRoot)
			{
				pool.ForEach(e => e.Dispose());
			}
			base.Dispose();
		}
	}
}
