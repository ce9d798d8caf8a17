/*
 * Runs one fixed action after a short fade instead of showing menu items. setup starts the title
 * fade-out and stops the music, and once the counter passes 60, update calls the action.
 * quitApplication exits the game, and gameStart sets the entity's next state to empty.
 */
namespace brarozo.thM.state.menu.title.core
{
	using System;
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.menu.core;
	using brarozo.thM.state.scene.title;
	using Microsoft.Xna.Framework;

	/// <summary>メインメニュー入力なしで実行決定するステート</summary>
	internal sealed class CAIStateExecute : CAIStateBase
	{
		/// <summary>ゲーム終了</summary>
		public static readonly IState<CEntity, object> quitApplication =
			new CAIStateExecute(delegate(IEntity entity, object privateMembers) {
				CGame.instance.Exit();
			});

		/// <summary>ゲームスタート</summary>
		public static readonly IState<CEntity, object> gameStart =
			new CAIStateExecute(delegate(IEntity entity, object privateMembers) {
				entity.nextState = empty;
			});

		/// <summary>実行</summary>
		private readonly Action<IEntity, object> action;

		/// <summary>ステートを初期化</summary>
		private CAIStateExecute(Action<IEntity, object> action) :
			base(new SData[] { })
		{
			this.action = action;
		}

		public override void setup(CEntity entity, object privateMembers)
		{
			entity.resetCounter();
			CSceneTitle.instance.aiFade.nextState = CAIStateFadeOut.instance;
			CGame.bgm.stop();
		}

		public override void update(
			CEntity entity, object privateMembers, GameTime gameTime)
		{
			// Checked on every update, so the action runs on each update from counter 61 until the
			// state changes.
			if(entity.counter > 60) {
				action(entity, privateMembers);
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
