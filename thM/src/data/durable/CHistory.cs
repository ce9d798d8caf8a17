using System;
using System.Collections.Generic;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// 末尾の記録を読み書きできる記録の一覧。
	/// </summary>
	/// <typeparam name="_T">記録の型。</typeparam>
	[Serializable]
	public sealed class CHistory<_T> : List<_T>
	{
		/// <summary>
		/// <see cref="peekLast"/> で取り出した末尾を書き戻し待ちかどうか。
		/// </summary>
		private bool hold;

		/// <summary>
		/// 末尾の記録を取得します。
		/// </summary>
		/// <param name="hold">次の <see cref="replaceLast"/> でこの記録を書き換える場合、true。</param>
		/// <returns>末尾の記録。</returns>
		public _T peekLast(bool hold)
		{
			// hold is set before the read, so it stays set even when an empty list throws
			// ArgumentOutOfRangeException.
			this.hold = hold;
			return this[Count - 1];
		}

		/// <summary>
		/// 取り出し中の末尾の記録を書き換えます。
		/// </summary>
		/// <param name="item">記録。</param>
		/// <param name="add">取り出し中の記録がない場合に新しい記録として追加するなら true。</param>
		public void replaceLast(_T item, bool add)
		{
			// A held tail is overwritten. Otherwise the item is appended only when add is true.
			// Either way, the hold ends.
			if (hold)
			{
				this[Count - 1] = item;
			}
			else if (add)
			{
				Add(item);
			}
			hold = false;
		}

		/// <summary>
		/// 末尾の記録を取り除きます。
		/// </summary>
		/// <param name="release">取り出し中の状態を解く場合、true。</param>
		public void pop(bool release)
		{
			RemoveAt(Count - 1);
			// With release false, the hold survives, so the next replaceLast overwrites the new
			// tail, which was the element before the one removed.
			hold &= !release;
		}

	}	// CHistory<_T> {}

}	// brarozo.thM.data.durable {}
