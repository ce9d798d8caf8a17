// 作者のフレームワーク brarozo.nineball の代役（ワーカースレッドのプール）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using System.Threading;

namespace brarozo.nineball.util.thread
{
	/// <summary>
	/// count本のワーカースレッドで、積まれたタスクを順に実行するプール。
	/// </summary>
	public static class CThreadPool
	{
		private static readonly object syncLock = new object();

		private static readonly Queue<WaitCallback> queue = new Queue<WaitCallback>();

		private static readonly List<Thread> workers = new List<Thread>();

		private static int _count;

		/// <summary>タスクがないときにワーカーが待つ時間(ms)。</summary>
		public static int wait { get; set; } = 1;

		/// <summary>スレッドを減らすとき、終了を待つ時間(ms)。</summary>
		public static int interval { get; set; } = 100;

		/// <summary>ワーカーの優先度。</summary>
		public static ThreadPriority priority { get; set; } = ThreadPriority.Normal;

		/// <summary>ワーカースレッドの数。0で全て止めます。</summary>
		public static int count
		{
			get { return _count; }
			set
			{
				Thread[] stopping;
				lock (syncLock)
				{
					_count = value;
					while (workers.Count < value)
					{
						int index = workers.Count;
						Thread worker = new Thread(() => work(index)) { IsBackground = true, Priority = priority, Name = "CThreadPool" + index };
						workers.Add(worker);
						worker.Start();
					}
					stopping = workers.GetRange(value, workers.Count - value).ToArray();
					workers.RemoveRange(value, workers.Count - value);
					Monitor.PulseAll(syncLock);
				}
				foreach (Thread worker in stopping)
				{
					worker.Join(interval);
				}
			}
		}

		/// <summary>タスクを積みます。</summary>
		public static void pushTask(WaitCallback task)
		{
			lock (syncLock)
			{
				queue.Enqueue(task);
				Monitor.Pulse(syncLock);
			}
		}

		private static void work(int index)
		{
			while (true)
			{
				WaitCallback task;
				lock (syncLock)
				{
					while (queue.Count == 0 && index < _count)
					{
						Monitor.Wait(syncLock, wait);
					}
					if (index >= _count)
					{
						return;
					}
					task = queue.Dequeue();
				}
				task(null);
			}
		}
	}

	/// <summary>
	/// タスクを現在のスレッドプールへ渡します。完了は呼び出し側が待ちます。
	/// </summary>
	public static class CThreadPoolWrapper
	{
		/// <summary>タスクを渡す先。既定では.NETのThreadPool。</summary>
		public static Action<WaitCallback> activeThreadPool = task => ThreadPool.QueueUserWorkItem(task);

		public static void add(WaitCallback task)
		{
			activeThreadPool(task);
		}
	}
}
