/*
 * Fires six ring volleys eight frames apart from the owning enemy, turning their start direction
 * 0.05 rad about Z after each one. It then hands off to HyugaRotatingShotState.CounterClockwise.
 * The current direction lives in enemy.values[0] and [1], so the single static instance holds no
 * per-enemy data. setup seeds that direction with a random angle.
 */
#region -using-

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.SpiralPattern
{
	/// <summary>向きを回転させながら全方位弾を一定回数発射し、
	/// 次のstateへ移行するstate。</summary>
	internal sealed class SpiralShotState : CState<CVariableOwner, object>
	{
		#region 定数

		/// <summary>発射回数。</summary>
		private const int EXPIRES = 6;

		#endregion

		#region フィールド

		/// <summary>発射ごとの回転量。</summary>
		private readonly Quaternion rotate =
			Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.05f);

		#endregion

		#region コンストラクタ

		/// <summary>向きを回転させながら全方位弾を発射するstateの
		/// インスタンスを構築します。</summary>
		private SpiralShotState()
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
			entity.resetCounter();
			// A unit vector at a random angle in the range 0 to 2π.
			Vector2 unit = CVectorUtil.createVector2(
				1, MathHelper.TwoPi * CStaticRandom.random.nextFloat());
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.values[0] = unit.X;
			enemy.values[1] = unit.Y;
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
			// Volleys fire at counters 0, 8, …, 40, where counter / 8 is 0 to 5. At 48 the
			// quotient reaches EXPIRES and the next state is set instead.
			if(counter % 8 == 0)
			{
				if(counter / 8 < EXPIRES)
				{
					// The difficulty scales the volley. Example: difficulty 2 gives speed 2.9 and
					// 18 bullets per ring.
					int difficulty = (ushort)CVolatileData.difficulty;
					CEnemy enemy = (CEnemy)entity.owner;
					Vector2 unit = new Vector2(enemy.values[0], enemy.values[1]);

					CPatternShot._roundShot01(enemy.position,
						unit * (2.5f + difficulty * 0.2f), 8 + difficulty * 5, 5,
						CStateStatic.limeButterfly);

					// The quaternion is about Z, so this turns the 2D vector 0.05 rad; the sixth
					// volley is 0.25 rad from the first.
					unit = Vector2.Transform(unit, rotate);
					enemy.values[0] = unit.X;
					enemy.values[1] = unit.Y;

					CGame.se.play(EAudioIndex.tan01.getAsset());
				}
				else
				{
					// Set at counter 48, after the sixth volley at 40.
					entity.nextState = HyugaRotatingShotState.CounterClockwise;
				}
			}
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
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>向きを回転させながら全方位弾を発射するstateのインスタンス。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new SpiralShotState();

		#endregion
	}
}
