using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.item;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f13
{
	/// <summary>
	/// 敵機の AI 状態を定義します。
	/// </summary>
	internal sealed class CAIF13 : CStateBase
	{
		/// <summary>
		/// 正方向に旋回する敵機の AI 状態を表す
		/// <see cref="IState{CEnemy, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> plus = new CAIF13(1);

		/// <summary>
		/// 負方向に旋回する敵機の AI 状態を表す
		/// <see cref="IState{CEnemy, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> minus = new CAIF13(-1);

		/// <summary>
		/// <see cref="CAIF13"/> の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="dir">旋回方向。正なら時計回りです。</param>
		private CAIF13(int dir)
		{
			// Each update turns by 0.0052359877 radians (π/600), so a full turn takes 1200
			// updates.
			rotate = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, 0.0052359877f * dir);
		}

		/// <summary>
		/// 等間隔の方向へ向けた敵機を生成します。
		/// </summary>
		/// <param name="pos">呼び出し地点。</param>
		/// <param name="num">生成数。</param>
		/// <param name="radius">円軌道半径。</param>
		public static void circle(Vector2 pos, int num, float radius)
		{
			// Creates num enemies whose directions are spaced evenly around a full turn from +X. A
			// num of 0 creates none. All of them use plus, whatever the direction wanted.
			Vector2 velocity = Vector2.UnitX;
			Quaternion rotate = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, 6.2831855f / num);
			for(int i = num; i-- > 0; )
			{
				CEnemy enemy = CEnemyManager.enemy.create(plus, pos);
				enemy.values[2] = pos.X;
				enemy.values[3] = pos.Y;
				enemy.values[0] = velocity.X;
				enemy.values[1] = velocity.Y;
				// values[6] holds the enemy's index in the circle. Teardown drops a bomb only for
				// index 0, so each circle yields one.
				enemy.values[6] = (float)i;
				enemy.values[7] = (float)num;
				enemy.values[8] = radius;
				enemy.color = Color.TransparentWhite;
				velocity = Vector2.Transform(velocity, rotate);
			}
		}

		/// <summary>
		/// 敵機の状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CEnemy entity, object privateMembers)
		{
			entity.maxLife = 3333;
			entity.hitAreaB = -65535f;
			// The AI list is cut to a single slot before its state is assigned.
			entity.aiList.Count = 1;
			entity.aiList[0].nextState = AimedShots.ai.EnemyApproachAI.instance;
			entity.decay = 3.0f;
			entity.color = Color.White;
			entity.aiGraphics.nextState = CStateFairy.blackNA;
			entity.overAndKill = false;
			// values[4..5] are added to the centre each update, so it rises by 0.4 per update.
			// Setup overwrites whatever circle placed here.
			entity.values[4] = 0.0f;
			entity.values[5] = -0.4f;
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
			// The centre and direction are advanced after base.update has run.
			base.update(entity, privateMembers, gameTime);
			Vector2 position = new Vector2(entity.values[2], entity.values[3]);
			Vector2 velocity = new Vector2(entity.values[0], entity.values[1]);
			position += new Vector2(entity.values[4], entity.values[5]);
			velocity = Vector2.Transform(velocity, rotate);
			entity.values[2] = position.X;
			entity.values[3] = position.Y;
			entity.values[0] = velocity.X;
			entity.values[1] = velocity.Y;
		}

		/// <summary>
		/// 敵機の状態の後始末を実装します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState)
		{
			// On death, item create is called with 3. Only the enemy at index 0 also drops a bomb.
			if(entity.life <= 0)
			{
				Vector2 target = entity.position;
				CItemManager.instance.create(target, 3);
				if(entity.values[6] == 0.0f) {
					((CChrFlyweightManager<CItem>)CItemManager.instance).create(
						CStateItemBomb.instance, target);
				}
			}	// if
			base.teardown(entity, privateMembers, nextState);
		}

		/// <summary>
		/// 回転角度。
		/// </summary>
		private readonly Quaternion rotate;
	}	// class
}	// namespace
