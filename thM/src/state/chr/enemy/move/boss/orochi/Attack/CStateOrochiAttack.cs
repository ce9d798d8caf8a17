/*
 * Drives a boss attack on a repeating 600-frame cycle of the entity's counter, which setup resets
 * so each entry starts at frame 0. update fires spinning eddy rings at fixed frames and, above
 * easy, adds aimed fans on a shorter period. shotEddy and shot each spawn an evenly spaced ring
 * whose shot count grows with the difficulty's numeric value.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.orochi;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
	internal sealed class CStateOrochiAttack : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 頭を射撃する大蛇の第一形態の AI 状態を表す
		/// <see cref="IState{CVariableOwner, System.Object}"/>
		/// のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CStateOrochiAttack();

		private readonly IState[] stateGraphicsA = {
			CStateStatic.redEllipse, CStateStatic.greenEllipse
		};

		/// <summary>
		/// <see cref="CStateOrochiAttack"/> の新しいインスタンスを初期化します。
		/// </summary>
		private CStateOrochiAttack()
		{
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Restarting the counter keeps the 600-frame schedule and the frame-20 fan offset
			// aligned with the moment this state is entered.
			entity.resetCounter();
		}

		/// <summary>
		/// 経過時間に応じて状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			int counter = entity.counter;
			// Frame 0 fires a ring one way, frame 200 the other, and frame 450 both together, so
			// the boss makes three volleys per 600 frames.
			switch(counter % 600)
			{
				case 0:
					shotEddy(enemy, +1);
					break;
				case 200:
					shotEddy(enemy, -1);
					break;
				case 450:
					shotEddy(enemy, +1);
					shotEddy(enemy, -1);
					break;
			}	// switch
			switch(CVolatileData.difficulty)
			{
				case EDifficulty.easy:
					break;
				default:
					// Fans come every 90 frames, or every 30 on lunatic; for example, a 90-frame
					// period fires at counters 20, 110, 200, and so on.
					int iHell = (CVolatileData.difficulty != EDifficulty.lunatic)
						? 90 : 30;
					if(counter % iHell == 20) shot(enemy);
					break;
			}	// switch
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
		}

		/// <summary>
		/// エディを発射します。
		/// </summary>
		/// <param name="enemy">弾を発射する敵機。</param>
		/// <param name="dir">方向。x が正なら右へ、負なら左へ発射されます。</param>
		private void shotEddy(CEnemy enemy, int dir)
		{
			// The difficulty is cast to its numeric value, so harder levels add one shot each to
			// the base of 8.
			int htWay = (ushort)CVolatileData.difficulty;
			int way = 8 + htWay;
			Vector2 position = enemy.position;
			Vector2 velocity = Vector2.UnitY;
			Quaternion quaternion = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, 6.2831855f / way);
			CGame.se.play(EAudioIndex.tan01.getAsset());
			for(int i = way; i-- > 0; )
			{
				IState state;
				// The dir sign picks the left or right eddy family, and the parity of i alternates
				// between its A and B variants around the ring.
				if(dir > 0)
				{
					state = ((i & 0x01) == 0)
						? CStateEddy.leftA : CStateEddy.leftB;
				}
				else
				{
					state = ((i & 0x01) == 0)
						? CStateEddy.rightA : CStateEddy.rightB;
				}	// if
				CShot shot = CShotManager.enemy.createDelayShot(
					state, CStateStatic.blackBig, position, 5);
				shot.velocity = velocity * 10.0f;
				velocity = Vector2.Transform(velocity, quaternion);
			}	// for
		}

		/// <summary>
		/// たくさん撃ちます。
		/// </summary>
		/// <param name="enemy">弾を発射する敵機。</param>
		private void shot(CEnemy enemy)
		{
			int htWay = (ushort)CVolatileData.difficulty;
			// Five shots per step, so a difficulty value of 1 gives 10 shots spaced 36 degrees
			// apart.
			int way = (1 + htWay) * 5;
			Vector2 position = enemy.position;
			// The ring's first shot points at the player; UnitY is passed as the second argument
			// to the normalize call.
			Vector2 velocity = CVectorUtil.normalize(
				CPlayer.instance.position - position, Vector2.UnitY);
			Quaternion quaternion = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, 6.2831855f / way);
			for(int i = way; i-- > 0; )
			{
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy, CStateStatic.redCard, position, 30);
				shot.velocity = velocity * 10.0f;
				// The acceleration points opposite the launch direction, slowing each card from
				// its starting speed of 10, and the velocity limit is set to 2.25.
				shot.accelerate = velocity * -0.4f;
				shot.velocityLimit = 2.25f;
				velocity = Vector2.Transform(velocity, quaternion);
			}	// for
			CGame.se.play(EAudioIndex.tan02.getAsset());
		}
	}	// class
}	// namespace
