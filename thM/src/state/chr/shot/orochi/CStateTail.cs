/*
 * Enemy shot state for bullets that travel around a parent. Every 40 counts the move action runs,
 * and every 5 counts the bullet releases 1 or 3 shots (by difficulty) that later change behaviour
 * through a keyframe direction. The rotate instance moves on a Hermite path to a random point 64
 * units from the parent, while the straight instance's move does nothing. The bullet disposes
 * itself once its parent is null, and every method also calls the default enemy shot state.
 */
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using brarozo.thM.state.chr.ai;
using brarozo.nineball.state;
using System;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;

namespace brarozo.thM.state.chr.shot.orochi
{
	/// <summary>大蛇の兵まわりを覆う弾の状態です。</summary>
	sealed class CStateTail : CState<CShot, object>
	{
		/// <summary>キーフレーム間隔です。</summary>
		const int KEYFRAME = 40;

		/// <summary>回転運動する弾を示す状態です。</summary>
		public static readonly IState<CShot, object> rotate;

		/// <summary>直線運動する弾を示す状態です。</summary>
		public static readonly IState<CShot, object> straight;

		/// <summary>全方位弾を参照します。</summary>
		static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>キーフレームで与えられる方向を参照します。</summary>
		static readonly SDirection[] direction = { new SDirection(KEYFRAME, s =>
		{
			// This is the keyframe action given to each released shot. It sets acceleration to
			// 0.02 times the stored homePosition, which is the shot's unit firing direction, and
			// switches its graphics to green.
			s.accelerate = s.homePosition * 0.02f;
			// The velocity limit is 4 when difficulty.en() is true, otherwise 10.
			s.velocityLimit = CVolatileData.difficulty.en() ? 4f : 10f;
			s.aiGraphics.nextState = CStateStatic.greenDuplex;
		}) };

		/// <summary>回転弾、直線弾を初期化します。</summary>
		static CStateTail()
		{
			rotate = new CStateTail(e =>
			{
				Random rand = CStaticRandom.random;
				var move = e.aiMove;
				// The new segment starts with the tangent the previous one ended with, keeping the
				// path smooth. The new end tangent is a 300-length vector in a random direction.
				move.tangent1 = move.tangent2;
				move.tangent2 = CVectorUtil.createVector2(300f,
					rand.nextFloat() * ((float)Math.PI * 2f));
				// The target is the parent's current position plus a 64-length vector at a random
				// angle, and the move lasts KEYFRAME counts.
				move.start(CStateMoveHermite.instance, e.parent.position
					+ CVectorUtil.createVector2(64f,
					rand.nextFloat() * ((float)Math.PI * 2f)), KEYFRAME);
			});
			// straight keeps whatever motion the bullet already has, because its move action is
			// empty.
			straight = new CStateTail(e => { });
		}

		/// <summary>
		/// 派生インスタンスを初期化します。
		/// </summary>
		/// <param name="move">動き方。</param>
		private CStateTail(Action<CShot> move) { this.move = move; }

		/// <summary>
		/// この状態の開始処理。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// この状態の更新処理。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CShot entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			adaptee.update(entity, privateMembers, gameTime);
			int counter = entity.counter;
			// This check comes after adaptee.update, so the default update still runs on the frame
			// the bullet is disposed.
			if (entity.parent == null)
			{
				entity.Dispose();
				return;
			}
			// A counter of 0 satisfies both checks, so the first waypoint and the first volley
			// come together.
			if (counter % KEYFRAME == 0) { move(entity); }
			if (counter % 5 == 0) { shot(entity); }
		}

		/// <summary>
		/// この状態の描画時処理。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(CShot entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// この状態の終了処理。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		/// <summary>周囲に弾を放ちます。</summary>
		/// <param name="entity">防御する弾。</param>
		void shot(CShot entity)
		{
			// One shot when difficulty.en() is true, otherwise three spaced 120 degrees apart.
			int shotCount = CVolatileData.difficulty.en() ? 1 : 3;
			// The base direction is the bullet's normalized velocity, with UnitY passed as the
			// second argument.
			var v2 = CVectorUtil.normalize(entity.velocity, Vector2.UnitY);
			var quaternion = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, (float)Math.PI * 2f / shotCount);
			for (int i = shotCount; (--i) >= 0; )
			{
				var shot = CShotManager.enemy.create(CStateShotDirection.instance,
					CStateStatic.whiteDuplex, entity.position);
				// Released shots start almost still, at 0.001 along their direction, and keep that
				// unit direction in homePosition for the keyframe action.
				shot.velocity = v2 * 0.001f;
				shot.homePosition = v2;
				shot.direction = direction;
				v2 = Vector2.Transform(v2, quaternion);
			}
			// One sound plays per volley, not per shot.
			CGame.se.play(EAudioIndex.kira00.getAsset());
		}

		/// <summary>弾のプロパティを観察・操作するデリゲートです。</summary>
		readonly Action<CShot> move;
	}
}
