/*
 * Base state for bosses. Setup fixes the hit areas, keeps the boss alive off-field, prepares four
 * AI slots and a move AI that stays home, sets life and starts the boss gauge. Draw adds a
 * position marker and, while the seal applies, a rotating seal circle. Teardown turns every enemy
 * shot and laser into items and pays the kill bonus.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.manager;
using brarozo.nineball.data;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;

namespace brarozo.thM.state.chr.enemy.move.boss
{
	/// <summary>
	/// ボス状態の基盤です。
	/// </summary>
	internal abstract class CStateBossBase : CStateBase
	{
		#region フィールド

		/// <summary>
		/// 既定のあたり判定サイズ1を表す定数。
		/// </summary>
		public const float DEFAULT_HITAREA_A = 26f;

		/// <summary>
		/// 既定のあたり判定サイズ2を表す定数。
		/// </summary>
		public const float DEFAULT_HITAREA_B = 12f;

		/// <summary>
		/// 小スコア係数を表す定数。
		/// </summary>
		protected const ushort SCORE_BASE_S = 1000;

		/// <summary>
		/// 大スコア係数を表す定数。
		/// </summary>
		protected const ushort SCORE_BASE_L = 5000;

		/// <summary>
		/// スプライトを取得します。
		/// </summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>
		/// 木枠テクスチャを取得します。
		/// </summary>
		private readonly Texture2D texture = CONTENT.texFrame;

		/// <summary>
		/// 体力を取得します。
		/// </summary>
		protected readonly int life;

		/// <summary>
		/// スコア元を取得します。
		/// </summary>
		private readonly int scoreBase;

		/// <summary>
		/// 名前矩形を取得します。
		/// </summary>
		private readonly Rectangle nameRect;

		#endregion

		#region プロパティ

		/// <summary>
		/// モードを取得します。
		/// </summary>
		/// <value>モード。</value>
		protected abstract IState[] mode
		{
			// Passed to the gauge in setup together with the name rectangle.
			get;
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="CStateBossBase"/>の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="life">体力。</param>
		/// <param name="scoreBase">スコア元。</param>
		/// <param name="nameRect">名前矩形。</param>
		public CStateBossBase(int life, int scoreBase, Rectangle nameRect)
		{
			this.life = life;
			this.scoreBase = scoreBase;
			this.nameRect = nameRect;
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
			entity.hitArea = DEFAULT_HITAREA_A;
			entity.hitAreaB = DEFAULT_HITAREA_B;
			// With overAndKill false, the off-field check in CStateBase.update never disposes a
			// boss.
			entity.overAndKill = false;
			entity.aiList.Count = 4;
			entity.homePosition = CEnemy.defaultHomePosition;
			EBossAI.move.getEntity(entity).allowSameState = true;
			EBossAI.move.getEntity(entity).nextState = CAIMoveHome.noMoreMove;
			// The maxLife setter also refills life, and the 100 subtracted below starts the boss
			// just under full: life 3000 gives a maximum of 3000 and a current value of 2900.
			entity.maxLife = life;
			CGauge.instance.start(entity, mode, nameRect);
			entity.life -= 100;
			// base.setup runs last, so it sets decay to 10 and registers the shared tasks after
			// the boss values are in place.
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 描画処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void draw(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			// The 128 x 16 source at scale 0.625 draws 80 x 10 px, following the boss's x and
			// anchored at y 480.
			sprite.add(
				texture,
				new Vector2(entity.position.X, 480f),
				EAlign.Center,
				EAlign.RightBottom,
				new Rectangle(0, 980, 128, 16),
				Color.White,
				0f,
				new Vector2(0.625f),
				SpriteEffects.None,
				ELayer.frameInfomation.getLayer(),
                SpriteBlendMode.AlphaBlend);
			if (entity.isTolerantBomb && CPlayer.instance.invincible)
			{
				// The rotation is counter % 360 / 360 of a full turn, so counter 90 gives π/2 and
				// one turn takes 360 counts.
				sprite.add(
					CONTENT.texDotSealCircle,
					entity.position,
					EAlign.Center,
					EAlign.Center,
					new Rectangle(384, 384, 128, 128),
					Color.White,
					entity.counter % 360 / 360f * (float)System.Math.PI * 2.0f,
					new Vector2(1f),
					SpriteEffects.None,
					ELayer.frameInfomation.getLayer(),
                    SpriteBlendMode.AlphaBlend);
			}
			base.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 終了処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState)
		{
			// Shots and lasers are converted on every teardown, whether or not the boss was
			// defeated.
			CShotManager.enemy.ForEach(CShotManager.changeItem);
			CLaserManager.enemy.ForEach(CLaserManager.changeItem);
			if (entity.life <= 0)
			{
				// scoreBase 5000 with point 20 gives (int)(5000 * 20 * 0.1) * 10 = 100000. Point 0
				// counts as 1, which gives 5000.
				CVolatileData.score += (int)(scoreBase * MathHelper.Max(CVolatileData.point, 1) * 0.1) * 10;
				CGame.se.play(EAudioIndex.enep01.getAsset());
			}
			base.teardown(entity, privateMembers, nextState);
		}

		#endregion
	}
}
