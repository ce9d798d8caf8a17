// 作者のフレームワーク brarozo.nineball の代役（状態機械の核）。ゲームの呼び出し方から書いたもの。
using brarozo.nineball.entity;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.state
{
	/// <summary>
	/// エンティティの状態（ステート）。
	/// </summary>
	public interface IState
	{
		/// <summary>状態の開始時に実行する処理です。</summary>
		void setup(IEntity entity, object privateMembers);

		/// <summary>状態の更新処理です。</summary>
		void update(IEntity entity, object privateMembers, GameTime gameTime);

		/// <summary>状態の描画処理です。</summary>
		void draw(IEntity entity, object privateMembers, GameTime gameTime);

		/// <summary>状態の終了時に実行する処理です。</summary>
		void teardown(IEntity entity, object privateMembers, IState nextState);
	}

	/// <summary>
	/// 型付きのエンティティの状態。
	/// </summary>
	public interface IState<TEntity, TPrivate> : IState
	{
		void setup(TEntity entity, TPrivate privateMembers);
		void update(TEntity entity, TPrivate privateMembers, GameTime gameTime);
		void draw(TEntity entity, TPrivate privateMembers, GameTime gameTime);
		void teardown(TEntity entity, TPrivate privateMembers, IState nextState);
	}

	/// <summary>
	/// 状態の基底クラス。
	/// </summary>
	public abstract class CState
	{
		/// <summary>1秒あたりのフレーム数。</summary>
		public const int FRAME_RATE = 60;

		/// <summary>何もしない状態。</summary>
		public static readonly IState empty = new CState<IEntity, object>();
	}

	/// <summary>
	/// 型付きの状態。既定では何もしません。
	/// </summary>
	public class CState<TEntity, TPrivate> : CState, IState<TEntity, TPrivate>
	{
		public virtual void setup(TEntity entity, TPrivate privateMembers) { }
		public virtual void update(TEntity entity, TPrivate privateMembers, GameTime gameTime) { }
		public virtual void draw(TEntity entity, TPrivate privateMembers, GameTime gameTime) { }
		public virtual void teardown(TEntity entity, TPrivate privateMembers, IState nextState) { }

		void IState.setup(IEntity entity, object privateMembers)
		{
			setup((TEntity)entity, (TPrivate)privateMembers);
		}

		void IState.update(IEntity entity, object privateMembers, GameTime gameTime)
		{
			update((TEntity)entity, (TPrivate)privateMembers, gameTime);
		}

		void IState.draw(IEntity entity, object privateMembers, GameTime gameTime)
		{
			draw((TEntity)entity, (TPrivate)privateMembers, gameTime);
		}

		void IState.teardown(IEntity entity, object privateMembers, IState nextState)
		{
			teardown((TEntity)entity, (TPrivate)privateMembers, nextState);
		}
	}
}
