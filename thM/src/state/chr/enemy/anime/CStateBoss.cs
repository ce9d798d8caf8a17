/*
 * Draws every listed boss with the same sprite data and hit sizes; the eight shared instances
 * differ only in texture. setup fixes the hit areas and starts the idle action. update compares
 * the sign of the previous and current horizontal speed and switches to the left, right or idle
 * action only when that sign changes.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.anime
{
	/// <summary>
	/// [大魔物]ボスの描画状態です。
	/// </summary>
	internal sealed class CStateBoss : CState<CEntity, CEnemy>
	{
		/// <summary>ボスの当たり判定</summary>
		private const float HITAREA = 32f;

		/// <summary>レイヤ</summary>
		private static readonly float layer = ELayer.enemy.getLayer();

		/// <summary>霧雨魔理沙</summary>
		public static readonly IState<CEntity, CEnemy> marisa = new CStateBoss(CONTENT.texDotMarisa1);
		/// <summary>河童_メイ</summary>
		public static readonly IState<CEntity, CEnemy> mei = new CStateBoss(CONTENT.texDotMei1);
		/// <summary>八岐大蛇</summary>
		public static readonly IState<CEntity, CEnemy> orochi = new CStateBoss(CONTENT.texDotOrochi1);
		/// <summary>魔界神</summary>
		public static readonly IState<CEntity, CEnemy> coral = new CStateBoss(CONTENT.texDotCoral1);
		/// <summary>源三位頼政</summary>
		public static readonly IState<CEntity, CEnemy> oral = new CStateBoss(CONTENT.texDotOral1);
		/// <summary>天邪鬼</summary>
		public static readonly IState<CEntity, CEnemy> genya = new CStateBoss(CONTENT.texDotGenya1);
		/// <summary>日向天魔</summary>
		public static readonly IState<CEntity, CEnemy> hyuga = new CStateBoss(CONTENT.texDotHyuga1);
		/// <summary>日眞夜御子</summary>
		public static readonly IState<CEntity, CEnemy> hinode = new CStateBoss(CONTENT.texDotHinode1);

		/// <summary>テクスチャ</summary>
		private readonly CCache<Texture2D> texture;

		/// <summary>コンストラクタ。</summary>
		/// <param name="texture">テクスチャ</param>
		private CStateBoss(CCache<Texture2D> texture)
		{
			this.texture = texture;
		}

		/// <summary>テクスチャとアニメーションを設定します。</summary>
		/// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
		/// <param name="privateMembers">個別状態クラスの利用するデータ</param>
		public override void setup(CEntity entity, CEnemy privateMembers)
		{
			privateMembers.hitArea = HITAREA;
			// The second hit area is half the first: 32 gives 16.
			privateMembers.hitAreaB = HITAREA * 0.5f;
			CAnimationSprite sp = privateMembers.animationSprite;
			sp.texture = texture;
			// Adds the enemy's own layerGap to the shared enemy layer.
			sp.layer = layer + privateMembers.layerGap;
			sp.setData(CONTENT.asiBoss1);
			// Starts on the idle action, which stays until update first sees a change of
			// direction.
			sp.gotoAndPlay(EAction.none);
		}

		/// <summary>移動方向に合わせて動作を切り替えます。</summary>
		/// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
		/// <param name="privateMembers">個別状態クラスの利用するデータ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void update(CEntity entity, CEnemy privateMembers, GameTime gameTime)
		{
			int prev = direction(privateMembers.previousVelocity.X);
			int active = direction(privateMembers.velocity.X);
			// Switching only on a change keeps the current action running from frame to frame,
			// rather than calling gotoAndPlay on every update.
			if (active != prev)
			{
				// Negative maps to moveLeft, positive to moveRight, and zero back to none when the
				// boss stops moving sideways.
				privateMembers.animationSprite.gotoAndPlay(
					active < 0 ? EAction.moveLeft : active > 0 ? EAction.moveRight : EAction.none);
			}
		}

		/// <summary>横移動の向きを -1, 0, 1 で返します。</summary>
		/// <param name="x">横速度。</param>
		/// <returns>向き。</returns>
		private static int direction(float x)
		{
			// Speeds within ±0.1 count as standing still, so small jitter around zero does not
			// flip the action: -0.05 gives 0, -0.3 gives -1 and 0.4 gives 1.
			return x < -0.1f ? -1 : x > 0.1f ? 1 : 0;
		}
	}
}
