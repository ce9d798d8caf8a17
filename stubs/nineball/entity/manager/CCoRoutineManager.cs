// 作者のフレームワーク brarozo.nineball の代役（コルーチンマネージャとその状態）。ゲームの呼び出し方から書いたもの。
using System.Collections;
using System.Collections.Generic;
using brarozo.nineball.state.manager;

namespace brarozo.nineball.entity.manager
{
	/// <summary>
	/// IEnumeratorによるコルーチンを毎フレーム1ステップずつ進めるエンティティ。
	/// yield return null で1フレーム待ちます。
	/// </summary>
	public class CCoRoutineManager : CEntity
	{
		/// <summary>実行中のコルーチン。</summary>
		internal readonly List<IEnumerator> running = new List<IEnumerator>();

		/// <summary>次の更新で開始するコルーチン。</summary>
		internal readonly List<IEnumerator> reserved = new List<IEnumerator>();

		public CCoRoutineManager() : base(CStateCoRoutineManager.instance) { }

		/// <summary>実行中のコルーチンの数。</summary>
		public int Count
		{
			get { return running.Count; }
		}

		/// <summary>追加予約中（未開始）のコルーチンの数。</summary>
		public int addReservedCount
		{
			get { return reserved.Count; }
		}

		/// <summary>コルーチンを追加します。次の更新から実行されます。</summary>
		public void Add(IEnumerator coRoutine)
		{
			reserved.Add(coRoutine);
		}

		/// <summary>全コルーチンを捨て、空の状態にします。</summary>
		public override void Dispose()
		{
			running.Clear();
			reserved.Clear();
			base.Dispose();
		}
	}
}

namespace brarozo.nineball.state.manager
{
	using brarozo.nineball.entity.manager;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 予約されたコルーチンを開始し、実行中の全コルーチンを1ステップ進め、終わったものを外し、その間に予約されたものを次の更新から実行する状態。
	/// </summary>
	public sealed class CStateCoRoutineManager : CState<CCoRoutineManager, object>
	{
		public static readonly IState<CCoRoutineManager, object> instance = new CStateCoRoutineManager();

		private CStateCoRoutineManager() { }

		public override void update(CCoRoutineManager entity, object privateMembers, GameTime gameTime)
		{
			List<IEnumerator> running = entity.running;
			running.AddRange(entity.reserved);
			entity.reserved.Clear();
			foreach (IEnumerator coRoutine in running.ToArray())
			{
				if (!coRoutine.MoveNext())
				{
					running.Remove(coRoutine);
				}
			}
			running.AddRange(entity.reserved);
			entity.reserved.Clear();
		}
	}
}
