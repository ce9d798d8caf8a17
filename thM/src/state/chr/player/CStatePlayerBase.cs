/*
 * Base state for a player character. Subclasses supply the fast and slow textures, animation data
 * and player type. setup writes these into the player, resets its counter, position, life and
 * bombs, and registers the player's sub-tasks (movement, bomb, hit test, item collection, seal
 * viewer and animation sprite) with its task manager. update and draw only forward to that task
 * manager, and teardown empties it.
 */
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.player.ai.move;
using brarozo.thM.state.chr.player.ai;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.graphics;
using brarozo.nineball.entity;
using brarozo.thM.core;
namespace brarozo.thM.state.chr.player
{
	/// <summary>自機の基本挙動を定義する状態の基底クラスです。</summary>
	abstract class CStatePlayerBase : CState<CPlayer, object>
	{
		/// <summary>高速時のテクスチャを取得します。</summary>
		protected abstract Texture2D textureFast { get; }

		/// <summary>低速時のテクスチャを取得します。</summary>
		protected abstract Texture2D textureSlow { get; }

		/// <summary>アニメーションを取得します。</summary>
		protected abstract CAnimationSpriteData animationData { get; }

		/// <summary>東方シリーズに準拠した自機の順番です。</summary>
		protected abstract EPlayer type { get; }

		/// <summary>この状態の開始処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CPlayer entity, object privateMembers)
		{
			entity.resetCounter();
			entity.gotoHomePosition();
			CAnimationSprite anim = entity.animationSprite;
			// Before setData loads the subclass's animation, the sprite gets its animation state
			// and the shared CGame.sprite.
			anim.nextState = CStateAnimationSprite.instance;
			anim.sprite = CGame.sprite;
			anim.setData(animationData);
			entity.type = type;
			entity.textureFast = textureFast;
			entity.textureSlow = textureSlow;
			IEntity aiMove = entity.aiMove;
			// Movement is queued to start in CAIFast through nextState before the task is
			// registered.
			aiMove.nextState = CAIFast.instance;
			entity.isEnabledShotAndBomb = true;
			CTaskManager tm = entity.taskManager;
			// aiMove is held as IEntity, so it is cast to ITask for registration.
			tm.Add((ITask)aiMove);
			tm.Add(entity.aiBomb);
			tm.Add(entity.aiHitTest);
			tm.Add(entity.aiItemVacuumUp);
			tm.Add(entity.aiSealViewer);
			// Each task added here stays registered until teardown clears the manager.
			tm.Add(entity.animationSprite);
			// Life and bomb stock are reset every time this state is entered.
			entity.resetLifeAndBomb();
		}

		/// <summary>この状態の更新処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CPlayer entity, object privateMembers, GameTime gameTime)
		{
			entity.taskManager.update(gameTime);
		}

		/// <summary>この状態の描画時処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(CPlayer entity, object privateMembers, GameTime gameTime)
		{
			entity.taskManager.draw(gameTime);
		}

		/// <summary>この状態の終了処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(CPlayer entity, object privateMembers, IState nextState)
		{
			var taskManager = entity.taskManager;
			// Teardown clears every task registered in setup.
			taskManager.Clear();
			// commit is called right after Clear, so the clearing is applied within teardown
			// itself.
			taskManager.commit();
		}
	}
}
