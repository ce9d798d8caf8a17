/*
 * Player shot and bomb control shared by each character's shot AI. Each frame it reads the input
 * button list; a bomb button press starts the subclass's bomb when the player's bomb AI is idle
 * and stock remains, and the shot button starts the subclass's shot state on one shared static
 * entity when that entity is idle. The shared entity is updated and drawn every frame and disposed
 * when this state ends.
 */
namespace brarozo.thM.state.chr.player.ai.shot
{
	using System;
	using System.Collections.Generic;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.input;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.nineball.data.input;

	/// <summary>
	/// ショット動作のAIのベースクラスです。
	/// </summary>
	internal abstract class CAIShotBase : CState<CEntity, Object>
	{
		/// <summary>
		/// プレイヤーのインスタンスを返します。
		/// </summary>
		protected readonly CPlayer player = CPlayer.instance;

		/// <summary>
		/// 入力情報を返します。
		/// </summary>
		protected readonly IList<SInputInfo> inputData
			= ((CInputEmptyAdapter)CInput.instance.collection).buttonList;

		/// <summary>
		/// ショットエフェクトを返します。
		/// </summary>
		protected static readonly CEntity aiShot = new CEntity();

		/// <summary>
		/// ショットの動作を返します。
		/// </summary>
		protected abstract IState shotState { get; }

		/// <summary>
		/// <see cref="CAIShotBase"/>を初期化します。
		/// </summary>
		protected CAIShotBase()
		{
		}

		/// <summary>
		/// ボムを出します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="gameTime">時間情報。</param>
		protected abstract void bomb(CEntity entity, GameTime gameTime);

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public override void setup(CEntity entity, Object privateMembers)
		{
			aiShot.Dispose();
			aiShot.Dispose();
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CEntity entity, Object privateMembers, GameTime gameTime)
		{
			// Index 2 of the button list is used as bomb and index 1 as shot.
			SInputInfo bomb = inputData[2];
			// Both pressZ and push must be set. Requiring player.aiBomb to be in CState.empty
			// prevents starting a bomb while one is still running.
			if (bomb.pressZ && bomb.push
				&& player.aiBomb.currentState == CState.empty
				&& player.bomb > 0)
			{
				// Stock is taken before the subclass bomb runs, so a bomb that queues states never
				// sees the old count.
				player.bomb--;
				this.bomb(entity, gameTime);
			}
			// A new shot state starts only when the previous one has finished (state back to
			// CState.empty), so only one shot state runs on aiShot at a time.
			if (inputData[1].pressZ && aiShot.currentState == CState.empty)
			{
				aiShot.nextState = shotState;
			}
			// aiShot is static, so it is updated here whether or not a new shot was queued this
			// frame.
			aiShot.update(gameTime);
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public override void draw(CEntity entity, Object privateMembers, GameTime gameTime)
		{
			aiShot.draw(gameTime);
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		public override void teardown(CEntity entity, Object privateMembers, IState nextState)
		{
			aiShot.Dispose();
		}
	}
}
