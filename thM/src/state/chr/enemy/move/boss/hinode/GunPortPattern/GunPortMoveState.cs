/*
 * Moves a boss through a repeating 480-frame route while firing bullets from the shared
 * bulletGroup list every frame. At state frame 30 it spawns a companion enemy that copies every
 * move, mirrored about the boss's home X. setup resets both counters and eases the boss home.
 * update steps the decay up on the enemy's own counter and runs the route on the state counter.
 * The companion field is written at frame 30, and moveSymmetric first uses it at frame 60.
 * teardown kills the companion and queues this same state again after a 60-frame delay, so each
 * pass restarts from zero.
 */
#region -using-

using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.ex;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.GunPortPattern
{
	/// <summary>
	/// 砲台定義に従って弾を発射しつつ、随伴機と左右対称に移動を繰り返すstate。
	/// </summary>
	internal sealed class GunPortMoveState : CState<CVariableOwner, object>
	{
		#region 定数

		/// <summary>2番目の移動を開始するフレーム数。</summary>
		private const int LIMIT = 120;

		#endregion

		#region フィールド

		/// <summary>左右対称に移動する随伴機。</summary>
		private CEnemy enemy_hinode;

		/// <summary>砲台の発射イベント一覧。</summary>
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_06s"];

		/// <summary>移動データ一覧。</summary>
		private readonly List<EnemyMotionData> motionGroup =
			MotionDefinition.ENEMY["ai_hinode_06s"];

		#endregion

		#region コンストラクタ

		/// <summary>砲台定義に従って弾を発射しつつ移動を繰り返すstateの
		/// インスタンスを構築します。</summary>
		private GunPortMoveState()
		{
		}

		#endregion

		#region メソッド
		#region ■制御

		/// <summary>状態に入る時、一度だけ呼ばれます。初期化処理を担当します。
		/// </summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// Both counters are zeroed together: the route reads entity.counter and the decay
			// steps read enemy.counter.
			entity.resetCounter();
			enemy.resetCounter();
			// Decay starts at 3× DACAY_RATE and is raised to 4× at enemy frame 240 and to 6× at
			// 480.
			enemy.decay = 3f * CStateHinode.DACAY_RATE;
			// The 30-frame ease home ends on the same frame that update spawns the companion.
			enemy.moveSlowdown(enemy.homePosition, 30);
		}

		/// <summary>1フレームに一回呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(enemy, bulletGroup);

			// Equality tests make each step fire once, so after frame 480 decay stays at 6×.
			if(enemy.counter == 240)
			{
				enemy.decay = 4f * CStateHinode.DACAY_RATE;
			}
			else if(enemy.counter == 480)
			{
				enemy.decay = 6f * CStateHinode.DACAY_RATE;
			}

			// Runs only once, because entity.counter passes 30 a single time per entry; the
			// companion starts at the boss position, still, with the boss as its parent.
			if(counter == 30)
			{
				enemy_hinode = CEnemyManager.enemy.create(
					CAIEX.EX_HINODE01, CStateBoss.hinode, enemy.position);
				enemy_hinode.velocity = Vector2.Zero;
				enemy_hinode.parent = enemy;
				enemy_hinode.linkDamageDecay = 4f;
			}

			#region 移動

			// Waypoints fall every 60 frames from 60 to 420, and each move lasts 60 frames, so one
			// ends as the next begins. At remainder 0 (frame 480) nothing happens, and the route
			// repeats from frame 540.
			switch(counter % 480)
			{
				case 60:
					moveSymmetric(enemy, new Vector2(160f, 100f));
					break;

				// LIMIT (120) marks the second waypoint.
				case LIMIT:
					moveSymmetric(enemy, new Vector2(120f, 140f));
					break;

				case 180:
					moveSymmetric(enemy, new Vector2(150f, 180f));
					break;

				case 240:
					moveSymmetric(enemy, new Vector2(200f, 150f));
					break;

				case 300:
					moveSymmetric(enemy, new Vector2(240f, 100f));
					break;

				case 360:
					moveSymmetric(enemy, new Vector2(300f, 120f));
					break;

				case 420:
					// The mirror of home is home itself, so boss and companion meet there before
					// the cycle repeats.
					moveSymmetric(enemy, enemy.homePosition);
					break;
			}

			#endregion
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。
		/// </param>
		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState)
		{
			// Kills the companion and re-queues this state 60 frames later; the next setup resets
			// the counters, and patternCount records the pass.
			enemy_hinode.kill();
			CEnemy enemy = (CEnemy)entity.owner;
			entity.nextState = this;
			entity.delayChangeState = 60;
			enemy.patternCount++;
		}

		#endregion
		#region ■支援

		/// <summary>
		/// 敵機を指定座標へ、随伴機を持ち場を軸に左右対称の座標へ移動させます。
		/// </summary>
		/// <param name="enemy">対象敵機。</param>
		/// <param name="target">敵機の移動先。</param>
		private void moveSymmetric(CEnemy enemy, Vector2 target)
		{
			Vector2 home = enemy.homePosition;
			// Only X is reflected. Example: home X 200, target (160, 100) gives mirror (240, 100).
			Vector2 mirror = new Vector2(home.X - (target.X - home.X), target.Y);
			enemy.moveSlowdown(target, 60);
			enemy_hinode.moveSlowdown(mirror, 60);
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>砲台定義に従って弾を発射しつつ移動を繰り返すstateの
		/// インスタンス。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new GunPortMoveState();

		#endregion
	}
}
