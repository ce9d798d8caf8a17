/*
 * Shared movement state for enemies. Setup registers the enemy's move, graphics, seal and
 * animation tasks. Update applies player-shot hits, death and off-field disposal, then runs those
 * tasks. Teardown empties the task list. Subclasses react to events through onHit and onDead.
 */
using Microsoft.Xna.Framework;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.thM.state.manager;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.entity.game.flyweight;

namespace brarozo.thM.state.chr.enemy.move
{
	/// <summary>
	/// 移動ステートの基盤です。
	/// </summary>
	internal abstract class CStateBase : CState<CEnemy, object>
	{
		#region フィールド

		/// <summary>
		/// ゲーム画面を表す矩形を取得します。
		/// </summary>
		protected readonly Rectangle fieldArea;

		/// <summary>
		/// あたり判定のバッファを取得します。
		/// </summary>
		private readonly CShot[] hitTestBuffer = new CShot[16];

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="CStateBase"/>の新しいインスタンスを初期化します。
		/// </summary>
		protected CStateBase()
		{
			Rectangle area = CFrame.instance.fieldArea;
			// Inflate grows each side, and the upward shift then leaves margins of 20 px left and
			// right, 112 px above and 16 px below the field.
			area.Inflate(20, 64);
			area.Y -= 48;
			fieldArea = area;
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		public override void setup(CEnemy entity, object privateMembers)
		{
			// With decay 10, damage multiplies each shot's damage by ten before truncating.
			entity.decay = 10f;
			entity.resetCounter();

			CAnimationSprite animeSprite = entity.animationSprite;
			entity.firstPosition = entity.position;
			animeSprite.nextState = CStateASCustomColor.instance;
			animeSprite.sprite = CGame.sprite;
			entity.taskManager.Add(entity.aiMove);
			entity.taskManager.Add(entity.aiGraphics);
			entity.taskManager.Add(entity.aiSeal);
			entity.taskManager.Add(entity.animationSprite);
			// The Add calls are followed by commit, the same pairing teardown uses after Clear.
			entity.taskManager.commit();
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			// Hit testing is skipped while the enemy is invincible, or while a bomb-tolerant enemy
			// faces an invincible player.
			if (!entity.invincible && (!entity.isTolerantBomb || !CPlayer.instance.invincible))
			{
				bool hit = false;
				// The buffer belongs to this state object and is reused on each call; count is the
				// number of entries hitTest filled.
				int count = CShotManager.player.hitTest(entity, hitTestBuffer);
				while (--count >= 0)
				{
					CShot shot = hitTestBuffer[count];
					// A shot with life 3 and teeth 1 costs (int)(3 * 10) = 30 life. A shot with
					// teeth 0 deals nothing, but it is still killed and scored.
					entity.damage(shot.life * shot.teeth);
					shot.kill();
					// Each hit adds (int)(point * 0.1) * 10, so point 57 gives 50.
					CVolatileData.score += (int)(CVolatileData.point * 0.1f) * 10;
					hit = true;
				}
				if (hit)
				{
					// onHit runs once per update, however many shots hit.
					onHit(entity, privateMembers);
				}
			}
			if (entity.life <= 0)
			{
				onDead(entity, privateMembers);
				CGizmoManager.instance.create(CStateExplode.enep, entity.position);
				entity.Dispose();
			}
			Vector2 position = entity.position;
			if (entity.overAndKill)
			{
				// The position is truncated to int before the containment test.
				if (!fieldArea.Contains((int)position.X, (int)position.Y))
				{
					entity.Dispose();
				}
			}
			entity.taskManager.update(gameTime);
		}

		/// <summary>
		/// 描画処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void draw(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			entity.taskManager.draw(gameTime);
		}

		/// <summary>
		/// 終了処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState)
		{
			CTaskManager taskManager = entity.taskManager;
			taskManager.Clear();
			taskManager.commit();
		}

		/// <summary>
		/// 撃破時の処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		protected virtual void onDead(CEnemy entity, object privateMembers)
		{
		}

		/// <summary>
		/// 被弾時の処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		protected virtual void onHit(CEnemy entity, object privateMembers)
		{
		}

		#endregion
	}
}
