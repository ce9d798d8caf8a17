/*
 * Controls a conversation event as a single shared state. setup turns off the player's shot and
 * bomb, resets the line index, queues a fade-in on the window entity and the progress state on the
 * text entity, and fills the task manager with the window, text progress, the talk view and every
 * cut-in. update and draw only drive the task manager. teardown disposes the tasks, resets the
 * manager to its default state and re-enables shot and bomb.
 */
namespace brarozo.thM.state.manager.talk
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.manager;
	using brarozo.nineball.state;
	using brarozo.nineball.state.manager.task;
	using brarozo.thM.state.manager.talk.window;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager.talk;

	/// <summary>
	/// メッセージマネージャ動作のAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CStateEventManager : IState
	{
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly CStateEventManager instance
			= new CStateEventManager();

		/// <summary>
		/// ウィンドウ動作状態を返します。
		/// </summary>
		public readonly CEntity aiWindow;

		/// <summary>
		/// テキスト進行状態を返します。
		/// </summary>
		public readonly CEntity aiTalkProgress;

		/// <summary>
		/// 台詞進行のカードのインデックス番号を返します。
		/// </summary>
		public Int32 index;

		/// <summary>
		/// <see cref="CTaskManager"/>のインスタンスを返します。
		/// </summary>
		public readonly CTaskManager taskManager = new CTaskManager();

		/// <summary>
		/// プレイヤーのカットインテクスチャを返します。
		/// </summary>
		public readonly Texture2D[] texPlayer = new Texture2D[2];

		/// <summary>
		/// 敵のカットインテクスチャを返します。
		/// </summary>
		public readonly Texture2D[] texEnemy = new Texture2D[2];

		/// <summary>
		/// <see cref="CStateEventManager"/>を初期化します。
		/// </summary>
		private CStateEventManager()
		{
			// Both entities are created once with this object as the second constructor argument
			// and reused across events; setup only queues new states on them.
			aiWindow = new CEntity(null, this);
			aiTalkProgress = new CEntity(null, this);
		}

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public void setup(IEntity entity, Object privateMembers)
		{
			// index is public and starts at 0 for each event; other talk states read and advance
			// it.
			index = 0;
			// Shot and bomb stay off for the whole event and are turned back on only in teardown.
			CPlayer.instance.isEnabledShotAndBomb = false;
			aiWindow.nextState = CAIFade.fadein;
			aiTalkProgress.nextState = CAIProgress.instance;
			// The task list is cleared first, so running setup again does not add the same
			// entities twice.
			taskManager.Clear();
			taskManager.Add(aiWindow);
			taskManager.Add(aiTalkProgress);
			taskManager.Add(CEventManager.instance.talkView);
			CEventCutin[] cutins = CEventCutin.instance;
			// The loop runs from the last cut-in down to the first, adding them in reverse array
			// order after the talk view.
			for (Int32 cnt = cutins.Length; --cnt >= 0; )
			{
				taskManager.Add(cutins[cnt]);
			}
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public void update(IEntity entity, Object privateMembers, GameTime gameTime)
		{
			taskManager.update(gameTime);
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public void draw(IEntity entity, Object privateMembers, GameTime gameTime)
		{
			taskManager.draw(gameTime);
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		public void teardown(IEntity entity, Object privateMembers, IState nextState)
		{
			taskManager.Dispose();
			// After disposing the tasks, the manager is put back in CStateDefault.instance for the
			// next use.
			taskManager.nextState = CStateDefault.instance;
			CPlayer.instance.isEnabledShotAndBomb = true;
		}
	}
}
