// 作者のフレームワーク brarozo.nineball の代役（タスクをXNAのゲームコンポーネントとして動かす）。ゲームの呼び出し方から書いたもの。
using Microsoft.Xna.Framework;

namespace brarozo.nineball.entity.component
{
	/// <summary>
	/// タスクを毎フレーム更新・描画するコンポーネント。
	/// </summary>
	public class CDrawableGameComponent : DrawableGameComponent
	{
		private readonly ITask task;

		/// <param name="autoAdd">真ならgame.Componentsへ自身を加えます。</param>
		public CDrawableGameComponent(Game game, ITask task, bool autoAdd) : base(game)
		{
			this.task = task;
			if (autoAdd)
			{
				game.Components.Add(this);
			}
		}

		public override void Update(GameTime gameTime)
		{
			task.update(gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
			task.draw(gameTime);
		}
	}

	/// <summary>
	/// タスクを毎フレーム更新するコンポーネント。
	/// </summary>
	public class CGameComponent : GameComponent
	{
		private readonly ITask task;

		/// <param name="autoAdd">真ならgame.Componentsへ自身を加えます。</param>
		public CGameComponent(Game game, ITask task, bool autoAdd) : base(game)
		{
			this.task = task;
			if (autoAdd)
			{
				game.Components.Add(this);
			}
		}

		public override void Update(GameTime gameTime)
		{
			task.update(gameTime);
		}
	}
}
