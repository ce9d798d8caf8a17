// 作者のフレームワーク brarozo.nineball の代役（タスクマネージャとその状態）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.entity.manager
{
	/// <summary>
	/// タスクの一覧を順に更新・描画するエンティティ。追加と削除はcommit()まで保留されます。
	/// </summary>
	public class CTaskManager : CEntity
	{
		/// <summary>登録済みのタスク。</summary>
		private readonly List<ITask> tasks;

		/// <summary>追加予約。</summary>
		private readonly List<ITask> addList = new List<ITask>();

		/// <summary>削除予約。</summary>
		private readonly List<ITask> removeList = new List<ITask>();

		/// <summary>全削除の予約。</summary>
		private bool clearReserved;

		public CTaskManager() : this(CStateDefault.instance) { }

		public CTaskManager(IState firstState) : base(firstState, new List<ITask>())
		{
			tasks = (List<ITask>)privateMembers;
		}

		/// <summary>タスクの追加を予約します。</summary>
		public void Add(ITask task)
		{
			addList.Add(task);
		}

		/// <summary>タスクの削除を予約します。</summary>
		public void Remove(ITask task)
		{
			removeList.Add(task);
		}

		/// <summary>全タスクの削除を予約します（これ以前の追加予約も取り消します）。</summary>
		public void Clear()
		{
			clearReserved = true;
			addList.Clear();
			removeList.Clear();
		}

		/// <summary>予約された追加・削除を反映します。</summary>
		public void commit()
		{
			if (clearReserved)
			{
				tasks.Clear();
				clearReserved = false;
			}
			foreach (ITask task in removeList)
			{
				tasks.Remove(task);
			}
			removeList.Clear();
			tasks.AddRange(addList);
			addList.Clear();
		}

		/// <summary>登録済みの各タスクに処理を行います。</summary>
		public void ForEach(Action<ITask> action)
		{
			tasks.ForEach(action);
		}

		/// <summary>登録済みのタスクを破棄し、全タスクと予約を捨てて空の状態にします。</summary>
		public override void Dispose()
		{
			commit();
			tasks.ForEach(task => task.Dispose());
			tasks.Clear();
			Clear();
			clearReserved = false;
			base.Dispose();
		}
	}
}

namespace brarozo.nineball.state.manager.task
{
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.manager;

	/// <summary>
	/// 予約を反映し、全タスクを登録順に更新・描画する状態。
	/// </summary>
	public class CStateDefault : CState<CTaskManager, List<ITask>>
	{
		public static readonly IState<CTaskManager, List<ITask>> instance = new CStateDefault();

		public override void update(CTaskManager entity, List<ITask> privateMembers, GameTime gameTime)
		{
			entity.commit();
			for (int i = 0; i < privateMembers.Count; i++)
			{
				privateMembers[i].update(gameTime);
			}
		}

		public override void draw(CTaskManager entity, List<ITask> privateMembers, GameTime gameTime)
		{
			for (int i = 0; i < privateMembers.Count; i++)
			{
				privateMembers[i].draw(gameTime);
			}
		}
	}

	/// <summary>
	/// 既定の動作に加え、空の状態になって次状態の予約もないエンティティを自動で外す状態。
	/// </summary>
	public sealed class CStateAutoReject : CStateDefault
	{
		public static readonly IState<CTaskManager, List<ITask>> emptyState = new CStateAutoReject();

		public override void update(CTaskManager entity, List<ITask> privateMembers, GameTime gameTime)
		{
			base.update(entity, privateMembers, gameTime);
			privateMembers.RemoveAll(task =>
			{
				IEntity e = task as IEntity;
				return e != null && e.currentState == CState.empty && e.nextState == null;
			});
		}
	}
}
