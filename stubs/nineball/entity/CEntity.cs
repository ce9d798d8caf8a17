// 作者のフレームワーク brarozo.nineball の代役（状態機械で動くエンティティ）。ゲームの呼び出し方から書いたもの。
using System;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.entity
{
	/// <summary>
	/// 更新と描画を行うタスク。
	/// </summary>
	public interface ITask : IDisposable
	{
		void update(GameTime gameTime);
		void draw(GameTime gameTime);
	}

	/// <summary>
	/// 状態を持つエンティティ。
	/// </summary>
	public interface IEntity : ITask
	{
		/// <summary>現在の状態。</summary>
		IState currentState { get; }

		/// <summary>次の更新で移る状態。予約がなければnull。</summary>
		IState nextState { get; set; }
	}

	/// <summary>
	/// 状態変更イベントの情報。
	/// </summary>
	public class CEventChangedState : EventArgs
	{
		/// <summary>変更前の状態。</summary>
		public readonly IState previous;

		/// <summary>変更後の状態。</summary>
		public readonly IState next;

		public CEventChangedState(IState previous, IState next)
		{
			this.previous = previous;
			this.next = next;
		}
	}

	/// <summary>
	/// 状態機械で動くエンティティ。
	/// 予約された状態は次の更新で（delayChangeStateフレーム後に）有効になります。
	/// </summary>
	public class CEntity : IEntity
	{
		/// <summary>予約中の次状態。</summary>
		private IState reserved;

		/// <summary>状態に渡すエンティティ種別依存メンバ。</summary>
		protected object privateMembers;

		/// <summary>状態が変化したときに発生します。</summary>
		public event EventHandler<CEventChangedState> changedState;

		public CEntity() : this(null) { }

		public CEntity(IState firstState) : this(firstState, null) { }

		public CEntity(IState firstState, object privateMembers)
		{
			this.privateMembers = privateMembers;
			currentState = CState.empty;
			previousState = CState.empty;
			reserved = firstState;
		}

		/// <summary>現在の状態。</summary>
		public IState currentState { get; private set; }

		/// <summary>一つ前の状態。</summary>
		public IState previousState { get; private set; }

		/// <summary>次の更新で移る状態。予約がなければnull。</summary>
		public IState nextState
		{
			get { return reserved; }
			set
			{
				if (allowSameState || value != currentState)
				{
					reserved = value;
				}
			}
		}

		/// <summary>フレームカウンタ。</summary>
		public int counter { get; private set; }

		/// <summary>最後に状態が変わったときのカウンタ値。</summary>
		public int lastStateChangeCounter { get; private set; }

		/// <summary>次状態へ移るまでの待ちフレーム数。</summary>
		public int delayChangeState { get; set; }

		/// <summary>現在と同じ状態の予約を許すかどうか。</summary>
		public bool allowSameState { get; set; }

		/// <summary>現在の状態が空かどうか。</summary>
		public bool emptyState
		{
			get { return currentState == CState.empty; }
		}

		/// <summary>カウンタを0に戻します。</summary>
		public void resetCounter()
		{
			counter = 0;
			lastStateChangeCounter = 0;
		}

		/// <summary>空の状態へ移ります。</summary>
		public void setEmptyState()
		{
			nextState = CState.empty;
		}

		/// <summary>
		/// 予約された状態へ直ちに移ります。
		/// </summary>
		/// <param name="teardown">今の状態の終了処理を実行するならtrue。</param>
		public void commitNextState(bool teardown = true)
		{
			IState next = reserved;
			if (next == null)
			{
				return;
			}
			reserved = null;
			delayChangeState = 0;
			if (teardown)
			{
				currentState.teardown(this, privateMembers, next);
			}
			previousState = currentState;
			currentState = next;
			lastStateChangeCounter = counter;
			next.setup(this, privateMembers);
			if (changedState != null)
			{
				changedState(this, new CEventChangedState(previousState, next));
			}
		}

		/// <summary>
		/// 予約された状態への移行と、現在の状態の更新を行います。
		/// </summary>
		public virtual void update(GameTime gameTime)
		{
			if (reserved != null)
			{
				if (delayChangeState > 0)
				{
					delayChangeState--;
				}
				else
				{
					commitNextState(true);
				}
			}
			currentState.update(this, privateMembers, gameTime);
			counter++;
		}

		/// <summary>現在の状態で描画します。</summary>
		public virtual void draw(GameTime gameTime)
		{
			currentState.draw(this, privateMembers, gameTime);
		}

		/// <summary>現在の状態を終わらせ、空の状態とカウンタ0に戻します。</summary>
		public virtual void Dispose()
		{
			resetCounter();
			if (currentState != CState.empty)
			{
				currentState.teardown(this, privateMembers, CState.empty);
				previousState = currentState;
				currentState = CState.empty;
			}
			reserved = null;
		}
	}

	/// <summary>
	/// 他のエンティティに属するAI用エンティティ。
	/// </summary>
	public class CVariableOwner : CEntity
	{
		/// <summary>所有者。</summary>
		public IEntity owner { get; set; }
	}
}
