/*
 * Enemy shot that moves and draws through the default enemy shot state. It drops a delayed shot at
 * its position every INTERVAL frames. At EXPIRES it bursts into a ring of nine shots and kills
 * itself. Each dropped shot gets the single-entry direction list that pairs 100 with a kill
 * action.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.data;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.shot.orochi
{
	/// <summary>
	/// 分裂する弾の状態遷移です。
	/// </summary>
	internal sealed class CStateSplit : CState<CShot, object>
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CShot, object> instance = new CStateSplit();
		/// <summary>
		/// 下位デリゲートを取得します。
		/// </summary>
		private static readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;
		/// <summary>
		/// 弾の基準となる速度(ピクセル/秒)を指定します。
		/// </summary>
		public const float SPEED = 5.0f;
		/// <summary>
		/// 弾を放つ間隔のフレーム数を指定します。
		/// </summary>
		public const int INTERVAL = 6;
		/// <summary>
		/// 無効となるフレーム数を指定します。
		/// </summary>
		private const int EXPIRES = 26;
		/// <summary>
		/// 分裂しない弾の向きパターンを取得します。
		/// </summary>
		private static readonly SDirection[] directionKill = new SDirection[]
		{
			new SDirection(100, (CShotBase s) => { s.kill(); }),
		};
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CStateSplit()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// Resetting before the wrapped setup makes INTERVAL and EXPIRES count from this
			// state's entry.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			// The wrapped update runs first, so drops and the split use this frame's position.
			adaptee.update(entity, privateMembers, gameTime);
			int t = entity.counter;
			// With INTERVAL 6 and EXPIRES 26, drops happen at t = 0, 6, 12, 18 and 24, and the
			// split at 26.
			if (t >= EXPIRES)
			{
				split(entity);
				entity.kill();
				// Returning here skips the interval check on the frame the shot splits.
				return;
			}
			if (t % INTERVAL == 0)
				shot(entity);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
		/// <summary>
		/// 撃ちます。
		/// </summary>
		private void shot(CShot entity)
		{
			CGame.se.play(EAudioIndex.kira00.getAsset());
			// The delayed shot's velocity is never set here; only its direction list is assigned
			// below.
			CShot shot = CShotManager.enemy.createDelayShot(
				CStateShotDirection.instance, CStateStatic.blackDuplex, entity.position);
			shot.direction = directionKill;
		}
		/// <summary>
		/// 分裂をします。
		/// </summary>
		private void split(CShot entity)
		{
			// true when en() is false.
			bool difficulty = !CVolatileData.difficulty.en();
			Vector2 position = entity.position;
			// Aim vector toward the player with length SPEED.
			Vector2 velocity = (CPlayer.instance.position - position).normalize(Vector2.UnitY, SPEED);
			// The nine directions are always the same evenly spaced set that includes the aimed
			// one. The random multiple of TwoPi/9 only changes which direction the last loop pass,
			// n == 0, receives.
			velocity = velocity.rotate(MathHelper.TwoPi / 9 * CStaticRandom.random.Next(9));
			Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / 9);
			int n = 9;
			while (--n >= 0)
			{
				// Only the n == 0 shot can become the red chasing shot. It does so when difficulty
				// is true or its velocity's Y is below 1.5; every other shot uses the white
				// CStateTail2.
				bool blurFlag = (n == 0 && (difficulty || velocity.Y < 1.5f));
				CShot shot = CShotManager.enemy.create(
					(blurFlag ? CStateTailChase.instance : CStateTail2.white),
					(blurFlag ? CStateStatic.redBall : CStateStatic.whiteBall),
					position);
				shot.velocity = velocity;
				// After nine turns of TwoPi/9 the vector is back at its start.
				velocity = Vector2.Transform(velocity, rotation);
			}
		}
	}
}
