using System;
using System.Threading;
using brarozo.nineball.entity.manager;
using brarozo.nineball.util.thread;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.entity.game.flyweight.test
{
	/// <summary>
	/// フライウェイトされたすべてのエンティティに対して何らかのテストを行う
	/// スレッドセーフクラスのテンプレートです。
	/// </summary>
	/// <typeparam name="_T">テスト用エンティティとして使用したい型。</typeparam>
	internal abstract class CTestBase<_T> where _T : CCharacter
	{
		/// <summary>
		/// 対象エンティティを保持するファクトリー。
		/// </summary>
		protected readonly CFlyweightFactory tasks;

		/// <summary>
		/// ロック用オブジェクト。
		/// </summary>
		protected readonly object syncLock = new object();

		/// <summary>
		/// 戻り値取得用オブジェクト。
		/// </summary>
		private readonly object syncResult = new object();

		/// <summary>
		/// 使用中フラグ取得用オブジェクト。
		/// </summary>
		private readonly object syncWorking = new object();

		/// <summary>
		/// ワーカースレッドのWaitCallback配列。
		/// </summary>
		private readonly WaitCallback[] callbackList;

		/// <summary>
		/// 対象エンティティ。当クラスを使用する前に必ず定義を行ってください。
		/// </summary>
		protected CCharacter expr = null;

		/// <summary>
		/// 対象エンティティの座標のキャッシュ。ファクトリーから直接取得すると
		/// ロックに失敗します。
		/// </summary>
		protected Vector2 pos = Vector2.Zero;

		/// <summary>
		/// 対象エンティティの数
		/// </summary>
		protected int count = 0;

		/// <summary>
		/// いくつのワーカースレッドが使用中か
		/// </summary>
		private int working = 0;

		/// <summary>
		/// テスト結果。
		/// </summary>
		private _T result = null;

		/// <summary>
		/// テスト結果を返却する配列。
		/// </summary>
		private _T[] resultBuffer = null;

		/// <summary>
		/// 配列返却型のテストを行った場合のバッファの長さ。
		/// </summary>
		private int resultBufferLength = 0;

		/// <summary>
		/// 配列返却型のテストを行った時に返却を行ったエンティティの数。
		/// </summary>
		private int resultCount = 0;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public CTestBase(CFlyweightFactory tasks)
		{
			this.tasks = tasks;
			// At least one worker, even when CThreadPool.count is 0. The thread count is fixed
			// here, and ids run from 0 to threads-1.
			int threads = Math.Max(CThreadPool.count, 1);
			callbackList = new WaitCallback[threads];

			for(int i = threads; --i >= 0; )
			{
				callbackList[i] = createCallback(i, threads);
			}
		}

		/// <summary>
		/// テストを行うメソッド。
		/// </summary>
		/// <param name="chr">比較対象のエンティティ。</param>
		/// <returns>与えられた条件を満たした最も近いエンティティ。</returns>
		public virtual _T test(CCharacter chr)
		{
			lock (syncResult)
			{
				// A null buffer selects single-result mode in setResult.
				resultBuffer = null;
			}
			lock (syncLock)
			{
				expr = chr;
				pos = chr.position;
			}

			test();
			return result;
		}

		/// <summary>
		/// テストを行うメソッド。
		/// </summary>
		/// <param name="chr">比較対象のエンティティ。</param>
		/// <param name="buffer">戻り値を格納する配列。</param>
		/// <returns>与えられた条件を満たしたエンティティの数。0以上buffer以下のint値。</returns>
		public virtual int test(CCharacter chr, _T[] buffer)
		{
			lock (syncResult)
			{
				// buffer must be non-null; its length is captured for setResult.
				resultBuffer = buffer;
				resultBufferLength = buffer.Length;
			}
			lock (syncLock)
			{
				expr = chr;
				pos = chr.position;
			}

			test();
			return resultCount;
		}

		/// <summary>
		/// 対象エンティティ生成メソッドのテンプレート。
		/// </summary>
		/// <param name="id">ワーカースレッドの識別子。0以上threads未満の範囲値。</param>
		/// <param name="threads">作成するワーカースレッド数。</param>
		/// <returns>ワーカースレッドが実行する関数ポインタ。</returns>
		protected abstract WaitCallback createCallback(int id, int threads);

		/// <summary>
		/// 戻り値のセッターメソッド。
		/// </summary>
		/// <param name="value">対象エンティティ。</param>
		/// <returns>true: 戻り値確定, false: 続行。</returns>
		protected bool setResult(_T value)
		{
			bool result;
			lock (syncResult)
			{
				// Single mode stores the value and returns true; with several workers, the last
				// write wins.
				result = (resultBuffer == null);
				if(result)
				{
					this.result = value;
				}
				else if(!(result = (resultCount >= resultBufferLength)))
				{
					resultBuffer[resultCount] = value;
					result = (++resultCount >= resultBufferLength);
				}
			}
			return result;
		}

		/// <summary>
		/// 使用中の値を更新します。
		/// </summary>
		protected void end()
		{
			lock(syncWorking)
			{
				// Each callback must call end() exactly once, or test() waits forever.
				working--;
			}
		}

		/// <summary>
		/// テストを行うメソッドの実体。
		/// </summary>
		private void test()
		{
			lock (syncResult)
			{
				result = null;
				resultCount = 0;
			}
			lock (syncLock)
			{
				count = tasks.Count;
			}
			lock (syncWorking)
			{
				// working is set before any worker is queued, so an early end() cannot be
				// overwritten.
				working = callbackList.Length;
			}

			// With an empty factory no worker runs, and the result stays null or 0.
			if (count > 0)
			{
				for (int i = working; --i >= 0; )
				{
					CThreadPoolWrapper.add(callbackList[i]);
				}

				bool continues;
				do
				{
					lock(syncWorking)
					{
						continues = (working > 0);
					}
					// Busy-waits, yielding, until every worker has called end().
					Thread.Sleep(0);
				}
				while (continues);
			}
		}

	}	// CTestBase<_T> {}

}	// brarozo.thM.entity.game.flyweight.test {}
