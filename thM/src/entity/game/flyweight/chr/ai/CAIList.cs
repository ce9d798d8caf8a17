/*
 * Holds the list of AI sub-entities for one entity. Each entry is created through CAIManager in
 * the shared reserved state, with the owning entity passed along. Growing or shrinking Count
 * creates or disposes entries at the tail, and RemoveAt disposes a single entry. Clear keeps every
 * entry but sends it back to the reserved state with a reset counter, while Dispose disposes all
 * entries and empties the list.
 */
namespace brarozo.thM.entity.game.flyweight.chr.ai {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.manager;
	using brarozo.nineball.state;
	using brarozo.thM.data;

	/// <summary>
	/// CEnemy等で使われる、1つのエンティティが持つAIのリスト。
	/// </summary>
	internal sealed class CAIList : IEnumerable<CVariableOwner>, IDisposable {
		/// <summary>
		/// リザーブ状態情報
		/// </summary>
		public static readonly IState reserved = CFlyweightFactory.reserved;

		/// <summary>
		/// 所有者
		/// </summary>
		private readonly IEntity owner;

		/// <summary>
		/// AIリスト実体
		/// </summary>
		private readonly List<CVariableOwner> aiList = new List<CVariableOwner>();

		/// <summary>
		/// CAIList のインスタンスを初期化します。
		/// </summary>
		public CAIList(IEntity owner) {
			this.owner = owner;
		}

		/// <summary>
		/// AIの個数を取得・設定します。
		/// </summary>
		public int Count {
			get {
				return aiList.Count;
			}
			set {
				int listcount = aiList.Count;
				// A positive divcount adds that many entries and a negative one disposes entries.
				// For example, going from 3 to 1 gives divcount -2, so the first loop is skipped
				// and the second runs twice, each time disposing and removing index 1 as the tail
				// shifts down.
				int divcount = value - listcount;
				int i = divcount;
				while (--i >= 0) {
					aiList.Add(CAIManager.instance.create(reserved, owner));
				}
				i = divcount;
				while (++i <= 0) {
					aiList[value].Dispose();
					aiList.RemoveAt(value);
				}
			}
		}

		/// <summary>
		/// AIを取得します。
		/// </summary>
		public CVariableOwner this[int index] {
			get {
				return aiList[index];
			}
		}

		public IEnumerator<CVariableOwner> GetEnumerator() {
			return aiList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return aiList.GetEnumerator();
		}

		public void Dispose() {
			int i = aiList.Count;
			while (--i >= 0) {
				aiList[i].Dispose();
			}
			aiList.Clear();
		}

		public void RemoveAt(int index) {
			aiList[index].Dispose();
			aiList.RemoveAt(index);
		}

		public void Clear() {
			int i = aiList.Count;
			while (--i >= 0) {
				CVariableOwner ai = aiList[i];
				ai.nextState = reserved;
				ai.commitNextState(false);
				ai.resetCounter();
			}
		}
	}
}
