using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;

namespace brarozo.thM.state.chr.enemy.move.zako
{
	/// <summary>
	/// テスト用の AI 状態を定義します。
	/// </summary>
	internal sealed class CStateTest : CStateBase
	{
		/// <summary>
		/// テスト用の敵機の AI 状態を表す
		/// <see cref="IState{CEnemy, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateTest();

		/// <summary>
		/// <see cref="CStateTest"/> の新しいインスタンスを初期化します。
		/// </summary>
		private CStateTest()
		{
		}

		/// <summary>
		/// 敵機の状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CEnemy entity, object privateMembers)
		{
			// Life and decay are assigned before base.setup runs.
			entity.life = 10;
			entity.decay = 1.0f;
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 敵機の状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			// Every 10 frames a shadow spawns at the enemy's position, parented to it and drifting
			// up and to the left.
			if(entity.counter % 10 == 0)
			{
				CShadow shadow = (CShadow)CEnemyManager.shadow.create(
					CStateShadowBase.noop,
					anime.CStateBirdShadow.instance,
					entity.position);
				shadow.hitAreaB = 0xa;
				shadow.parent = entity;
				shadow.velocity = new Vector2(-3.0f, -2.0f);
				shadow.variable = true;
			}	// if
			// Moves down for 100 frames and then up for 100, repeating every 200. The velocity is
			// set before base.update runs.
			entity.velocity =
				Vector2.UnitY * (entity.counter % 200 < 100 ? 1 : -1);
			base.update(entity, privateMembers, gameTime);
		}
	}	// class
}	// namespace
