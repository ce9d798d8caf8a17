/*
 * Shot state built as two instances that differ only in the graphics given to the shots they
 * spawn. Movement and drawing go through the default enemy shot state. Every 6 frames the shot
 * spawns one or three child shots spread evenly around its current heading. Each child barely
 * moves at first and keeps its heading in homePosition. Its direction entry at KEYFRAME sets an
 * acceleration of 0.02 times that heading and a speed cap of 10.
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
	/// 追跡した挙動の弾を取得します。
	/// </summary>
	internal sealed class CStateTail2 : CState<CShot, object>
	{
		/// <summary>
		/// 白色への状態遷移を取得します。
		/// </summary>
		public static readonly IState<CShot, object> white =
			new CStateTail2(CStateStatic.whiteDuplex);
		/// <summary>
		/// 橙色への状態遷移を取得します。
		/// </summary>
		public static readonly IState<CShot, object> orange =
			new CStateTail2(CStateStatic.orangeDuplex);
		/// <summary>
		/// 使用するフレーム数を取得します。
		/// </summary>
		private const int KEYFRAME = 40;
		/// <summary>
		/// 描画の状態を取得します。
		/// </summary>
		private readonly IState stateGraphics;
		/// <summary>
		/// 下位デリゲートを取得します。
		/// </summary>
		private static readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;
		/// <summary>
		/// 弾の向きパターンを取得します。
		/// </summary>
		private static readonly SDirection[] direction = new SDirection[]
		{
			new SDirection(KEYFRAME, (CShotBase s) => { s.accelerate = s.homePosition * 0.02f; s.velocityLimit = 10.0f; })
		};
		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="stateGraphics">描画先のステート。</param>
		private CStateTail2(IState stateGraphics)
		{
			// The graphics state given to every child this instance spawns.
			this.stateGraphics = stateGraphics;
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// The counter is reset before the wrapped setup, so the 6-frame cadence counts from
			// entry.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}
		/// <summary>
		/// 配置用のデリゲートです。
		/// </summary>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			// The wrapped update runs before spawning, so children use this frame's position and
			// velocity.
			adaptee.update(entity, privateMembers, gameTime);
			int t = entity.counter;
			if (t % 6 == 0)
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
			// en() gives a single child; otherwise three.
			int shotCount = CVolatileData.difficulty.en() ? 1 : 3;
			Vector2 pos = entity.position;
			Vector2 velocity = entity.velocity.normalize(Vector2.UnitY);
			// The step is TwoPi / shotCount: one child turns a full circle, which changes nothing,
			// and three children are 120 degrees apart.
			Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / shotCount);
			int n = shotCount;
			while (--n >= 0)
			{
				CShot shot = CShotManager.enemy.create(
					CStateShotDirection.instance, stateGraphics, pos);
				// The child creeps at 0.001 of the unit heading, while homePosition stores the
				// heading that the KEYFRAME entry turns into acceleration.
				shot.velocity = velocity * 0.001f;
				shot.homePosition = velocity;
				shot.direction = direction;
				velocity = Vector2.Transform(velocity, rotation);
			}
			// The sound plays once per burst, not once per child.
			CGame.se.play(EAudioIndex.kira00.getAsset());
		}
	}
}
