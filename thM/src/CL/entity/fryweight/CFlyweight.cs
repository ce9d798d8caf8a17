using System;
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.CL.entity.fryweight
{
	/// <summary>
	/// フライウェイトファクトリを包み、型付きで要素を作るマネージャの基底クラスです。
	/// </summary>
	/// <typeparam name="T">処理対象とするクラス。</typeparam>
	internal abstract class CFlyweight<T> : ITask
		where T : class, IEntity
	{
		/// <summary>
		/// 要素を保持するフライウェイトファクトリ。
		/// </summary>
		protected readonly CFlyweightFactory taskManager;

		/// <summary>
		/// CFlyweight クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="createInstance">インスタンス化対象デリゲート。</param>
		protected CFlyweight(Func<T> createInstance)
		{
			// The factory itself is driven by CStateFlyweight, which steps every element.
			taskManager = new CFlyweightFactory(CStateFlyweight.instance);
			// New elements come from this delegate, so it must return a T or the cast in create
			// fails.
			taskManager.createInstance = createInstance;
		}

		/// <summary>
		/// 使用中の要素にだけアクションを実行します。
		/// </summary>
		/// <param name="entity">要素。</param>
		/// <param name="action">実行するアクション。</param>
		public static void actionBase(IEntity entity, Action<IEntity> action)
		{
			// CState.empty marks an element that is unused and waiting for reuse.
			if (entity.currentState != CState.empty)
			{
				action(entity);
			}
		}

		/// <summary>
		/// 要素のインスタンスを作り、マネージャに登録します。
		/// </summary>
		/// <remarks>Dispose() が呼ばれると、インスタンスをそのまま再利用します。</remarks>
		/// <param name="state">要素の状態。</param>
		/// <returns>生成されたインスタンス。</returns>
		public virtual T create(IState state)
		{
			return (T)taskManager.Add(state);
		}

		/// <summary>
		/// 全要素にアクションを実行します。
		/// </summary>
		/// <param name="action">実行するアクション。</param>
		public void ForEach(Action<IEntity> action)
		{
			// This walks from the last element to the first. Count is read once, so elements added
			// by the action are not visited.
			for (int i = taskManager.Count; --i >= 0; )
			{
				action(taskManager[i]);
			}
		}

		/// <summary>
		/// 未使用の要素を解放します。
		/// </summary>
		public void cleanup()
		{
			taskManager.cleanup();
		}

		/// <summary>
		/// 全要素を更新します。
		/// </summary>
		/// <param name="gameTime">ゲーム時間。</param>
		public void update(GameTime gameTime)
		{
			taskManager.update(gameTime);
		}

		/// <summary>
		/// 全要素を描画します。
		/// </summary>
		/// <param name="gameTime">ゲーム時間。</param>
		public void draw(GameTime gameTime)
		{
			taskManager.draw(gameTime);
		}

		/// <summary>
		/// 使用中の要素をすべて未使用状態にします。
		/// </summary>
		public virtual void Dispose()
		{
			taskManager.Dispose();
			// After disposing, nextState is set back so the factory is again driven by
			// CStateFlyweight on its next step.
			taskManager.nextState = CStateFlyweight.instance;
		}
	}

	/// <summary>
	/// フライウェイトファクトリの全要素を、メインスレッドで順に処理する状態です。
	/// </summary>
	internal sealed class CStateFlyweight : CState<CFlyweightFactory, List<IEntity>>
	{
		/// <summary>
		/// この状態の唯一の実体です。
		/// </summary>
		public static readonly IState<CFlyweightFactory, List<IEntity>> instance = new CStateFlyweight();

		/// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
		private CStateFlyweight()
		{
		}

		/// <summary>
		/// 全要素を更新します。
		/// </summary>
		public override void update(CFlyweightFactory entity, List<IEntity> privateMembers, GameTime gameTime)
		{
			// This runs forward and rereads Count each step, so elements added during update are
			// updated in the same frame.
			for (int i = 0; i < entity.Count; i++)
			{
				entity[i].update(gameTime);
			}
		}

		/// <summary>
		/// 全要素を描画します。
		/// </summary>
		public override void draw(CFlyweightFactory entity, List<IEntity> privateMembers, GameTime gameTime)
		{
			// This runs backward, so the newest element is drawn first and the oldest ends up on
			// top.
			for (int i = entity.Count; --i >= 0; )
			{
				entity[i].draw(gameTime);
			}
		}
	}
}
