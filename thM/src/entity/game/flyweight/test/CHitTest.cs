/*
 * Collision test over a pool of characters, split across several worker callbacks. Each test
 * overload stores the probe's hit radius under the shared lock and then calls the base test. The
 * base class holds the position and entry count that each callback reads. Each callback copies
 * that data, scans its share of the table, and reports overlapping live targets through setResult.
 */
namespace brarozo.thM.entity.game.flyweight.test
{
	using brarozo.nineball.entity.manager;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.enemy.anime;
	using brarozo.thM.state.chr.item.anime;
	using brarozo.thM.state.chr.player.anime;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;
	using System.Threading;

	/// <summary>
	/// あたり判定テスト
	/// </summary>
	/// <typeparam name="_T">テスト対象の型。</typeparam>
	internal sealed class CHitTest<_T> : CTestBase<_T>
		where _T : CCharacter
	{
		/// <summary>
		/// 衝突試験範囲（半径）
		/// </summary>
		private float m_hitArea;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="tasks">参照: CCustomTaskManager.</param>
		public CHitTest(CFlyweightFactory tasks) :
			base(tasks)
		{
		}
		/// <summary>
		/// 衝突試験を実施します。
		/// </summary>
		/// <param name="chr">座標情報。</param>
		/// <returns>衝突した物体の参照。</returns>
		public override _T test(CCharacter chr)
		{
			lock (syncLock)
			{
				// The radius is stored before the call to the base test, because the callbacks
				// made by createCallback read it, and only under this lock.
				m_hitArea = chr.hitArea;
			}
			return base.test(chr);
		}
		/// <summary>
		/// 衝突試験を実施します。
		/// </summary>
		/// <param name="chr">座標情報。</param>
		/// <param name="buffer">結果保持用バッファ。</param>
		/// <returns>取得した参照数。</returns>
		public override int test(CCharacter chr, _T[] buffer)
		{
			lock (syncLock)
			{
				m_hitArea = chr.hitArea;
			}
			return base.test(chr, buffer);
		}
		/// <summary>
		/// コールバックを作成します。
		/// </summary>
		/// <param name="id">新種選択用。</param>
		/// <param name="threads">実行スレッド数。</param>
		/// <returns>作成したコールバック。</returns>
		protected override WaitCallback createCallback(int id, int threads)
		{
			return o =>
			{
				Vector2 pos;
				int count;
				float hitArea;
				// Copy the shared fields once under the lock, so the scan works on one consistent
				// snapshot and does not hold the lock.
				lock (syncLock)
				{
					pos = this.pos;
					count = this.count;
					hitArea = m_hitArea;
				}
				// Workers interleave from the top of the table: with count 10 and 3 threads, id 0
				// checks 9, 6, 3, 0; id 1 checks 8, 5, 2; id 2 checks 7, 4, 1.
				for (int i = count - id - 1; i >= 0; i -= threads)
				{
					_T target = (_T)tasks[i];
					// A negative hitArea marks a target that cannot be hit, so it is skipped along
					// with empty and dead entries.
					if (!target.emptyState && target.life > 0 && target.hitArea >= 0f)
					{
						float distance = Vector2.DistanceSquared(pos, target.position);
						float add = hitArea + target.hitArea;
						// Squared distances are compared, so no square root is needed; when
						// setResult returns true, this worker stops early.
						if (distance < add * add && setResult(target))
						{
							break;
						}
					}
				}
				// end runs both after a break and after a full scan.
				end();
			};
		}
	}
}
