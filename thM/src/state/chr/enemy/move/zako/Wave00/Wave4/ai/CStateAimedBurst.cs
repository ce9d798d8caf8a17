using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.entity.game.flyweight.chr.ai;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave4.ai
{
	/// <summary>
	/// 自機を狙ってばらまき弾を発射する敵機の AI 状態を定義します。
	/// </summary>
	internal sealed class CStateAimedBurst : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 自機を狙ってばらまき弾を発射し、その後下へ移動する敵機の AI 状態を表す
		/// <see cref="IState{CVariableOwner, Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CStateAimedBurst();

		/// <summary>
		/// このAI状態が終了するフレーム数。
		/// </summary>
		private const int LIMIT = 10;

		/// <summary>
		/// <see cref="CStateAimedBurst"/> の新しいインスタンスを初期化します。
		/// </summary>
		private CStateAimedBurst()
		{
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// decay takes the same value as the frame limit, 10.
			enemy.decay = LIMIT;
			entity.resetCounter();
			CGame.se.play(EAudioIndex.tan02.getAsset());
		}

		/// <summary>
		/// 経過時間に応じて状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;

			// While the counter stays within 0 to LIMIT, volleys fire at 0, 5 and 10. The volley
			// at 10 fires in the same update that requests the end.
			if(counter % 5 == 0)
			{
				// Indexed by difficulty, 0 to 3. The second entry is LIMIT, so changing LIMIT also
				// changes that volley size.
				int[] NUM_WAY = { 3, LIMIT, 14, 20 };
				int num = NUM_WAY[(int)CVolatileData.difficulty];
				System.Random random = CStaticRandom.random;
				Vector2 velocity = CPlayer.instance.position - enemy.position;
				// No volley is fired when the player is within 32 units. This also keeps a zero
				// vector from being normalized.
				if(velocity.LengthSquared() > 32 * 32)
				{
					velocity.Normalize();
					// Speed rises with the counter: 5.0 at 0, 5.5 at 5 and 6.0 at 10.
					velocity *= 5.0f + counter * 0.1f;
					for(int i = num; i-- > 0; )
					{
						// The spawn offset lies in [-6, 6) on each axis.
						Vector2 randomPos = 12.0f * new Vector2(
							(float)random.NextDouble() - 0.5f,
							(float)random.NextDouble() - 0.5f);
						CShot shot = CShotManager.enemy.createDelayShot(
							CStateShotDefault.enemy, CStateStatic.redDuplex,
							enemy.position + randomPos);
						shot.vector2Angle = shot.convertToAngleNOOP;
						shot.velocity = velocity;
						// The shot angle lies in [-0.1, 0.1).
						shot.angle = 0.2f * ((float)random.NextDouble() - 0.5f);
					}	// for
				}	// if
			}	// if
			if(counter >= LIMIT)
			{
				entity.nextState = CAIList.reserved;
			}	// if
		}

		/// <summary>
		/// 従来の方法で状態を描画します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態の後始末を行います。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// While alive at Y ≤ 288, the enemy moves down at speed 1 and re-enters this state
			// after 100 frames. Otherwise the transition requested in update stands.
			if(enemy.life > 0 && enemy.position.Y <= 288)
			{
				enemy.velocity = Vector2.UnitY;
				entity.delayChangeState = 100;
				entity.nextState = instance;
			}	// if
		}
	}	// class
}	// namespace
