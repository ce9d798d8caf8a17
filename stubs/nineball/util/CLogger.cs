// 作者のフレームワーク brarozo.nineball の代役（ログ・雑多な補助・単一起動の保証）。ゲームの呼び出し方から書いたもの。
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace brarozo.nineball.util
{
	/// <summary>
	/// 時刻付きの行をoutFileへ追記するログ。
	/// </summary>
	public static class CLogger
	{
		private static readonly object syncLock = new object();

		/// <summary>書き出し先のファイル。未設定の間は書きません。</summary>
		public static string outFile { get; set; }

		public static void add(string message)
		{
			lock (syncLock)
			{
				if (outFile != null)
				{
					File.AppendAllText(outFile, string.Format("[{0:yyyy/MM/dd HH:mm:ss}] {1}{2}", DateTime.Now, message, Environment.NewLine));
				}
			}
		}

		public static void add(Exception e)
		{
			add(e.ToString());
		}

		public static void add(object value)
		{
			add(Convert.ToString(value));
		}
	}

	/// <summary>
	/// 雑多な補助メソッド。
	/// </summary>
	public static class CMisc
	{
		/// <summary>nullでなければ破棄し、nullにします。</summary>
		public static void safeDispose<T>(ref T target) where T : class, IDisposable
		{
			if (target != null)
			{
				target.Dispose();
				target = null;
			}
		}

		/// <summary>valueを[min, max)の範囲で循環させます。</summary>
		public static int clampLoop(int value, int min, int max)
		{
			return clampLoop(value, min, max, false, true);
		}

		/// <summary>
		/// valueがminからmaxまでの範囲を上に出たら下端に、下に出たら上端にします。
		/// excludeMin/excludeMaxが真ならその端を範囲に含めません。
		/// </summary>
		public static int clampLoop(int value, int min, int max, bool excludeMin, bool excludeMax)
		{
			int low = excludeMin ? min + 1 : min;
			int high = excludeMax ? max - 1 : max;
			return value > high ? low : value < low ? high : value;
		}

		public static int FindLastIndex<T>(T[] array, Predicate<T> match)
		{
			return Array.FindLastIndex(array, match);
		}
	}

	/// <summary>
	/// winmm.dllのタイマー分解能の設定。Windows専用のため、ここでは何もしません。
	/// </summary>
	public static class CMMSystem
	{
		public static uint timeBeginPeriod(uint period)
		{
			// Leaves the system timer resolution unchanged, unlike winmm's timeBeginPeriod, which
			// raises it; the returned 0 is the value that call gives on success.
			return 0;
		}

		public static uint timeEndPeriod(uint period)
		{
			return 0;
		}
	}

	/// <summary>
	/// 名前付きミューテックスでゲームの多重起動を防ぎます。
	/// </summary>
	public sealed class CMutexObject : IDisposable
	{
		private readonly Mutex mutex;

		public CMutexObject()
		{
			bool createdNew;
			mutex = new Mutex(true, "brarozo.nineball." + Assembly.GetEntryAssembly().GetName().Name, out createdNew);
			if (!createdNew)
			{
				mutex.Dispose();
				throw new InvalidOperationException("既に起動しています。");
			}
		}

		public void Dispose()
		{
			mutex.ReleaseMutex();
			mutex.Dispose();
		}
	}
}
