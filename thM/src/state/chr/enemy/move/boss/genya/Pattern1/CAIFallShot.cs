/*
 * Shot state that wraps the default enemy shot state, which still does the underlying setup,
 * movement and drawing. It gives the shot a constant downward acceleration and lets it leave the
 * field until it falls below the bottom edge. Once it moves downward, its fall speed is capped by
 * difficulty. When it splits, it spawns one shot aimed at the player and a difficulty-scaled
 * random spray, then kills itself. One shared instance serves every shot, so per-shot data lives
 * only on the CShot.
 */
using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern1
{
	/// <summary>
	/// [State]これは、落下して炸裂する弾の思考AIです。
	/// </summary>
	internal sealed class CAIFallShot : CState<CShot, object>, ISplitable
	{
		/// <summary>実装を表現します。</summary>
		public new static readonly IState<CShot, object> instance = new CAIFallShot();
		/// <summary>元になるステートを表現します。</summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;
		/// <summary>戦闘フィールドの範囲を表現します。</summary>
		private readonly Rectangle field = CFrame.instance.fieldArea;

		/// <summary>コンストラクタです。</summary>
		private CAIFallShot()
		{
		}

		/// <summary>初期化を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			// The overrides below come after adaptee.setup, so whatever the default setup assigns
			// to these fields is replaced.
			adaptee.setup(entity, privateMembers);
			entity.overAndKill = false;	// 画面外に出ても消さない
			entity.accelerate = new Vector2(0.0F, 0.1F);
			// The large limit applies only until the shot starts moving downward, at which point
			// update lowers it.
			entity.velocityLimit = 1000.0F;
		}

		/// <summary>行動を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="gameTime">時間情報</param>
		public override void update(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			// Off-screen removal is turned back on only after the shot passes the bottom edge, so
			// a shot still rising above the top is kept.
			if (entity.position.Y > field.Bottom)
			{
				entity.overAndKill = true;
			}
			if (entity.velocity.Y > 0)
			{
				// For a difficulty value of 2, the cap is 12.
				entity.velocityLimit =
					10 + (ushort)CVolatileData.difficulty;
			}
			// The default update runs after these adjustments, so they take effect in the same
			// frame.
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>見た目上の描画を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="gameTime">時間情報</param>
		public override void draw(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>後処理を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(
			CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		/// <summary>爆発時の仕様を定義します。</summary>
		/// <param name="shot">爆発する弾</param>
		/// <returns>
		/// 爆発を阻止する場合は偽。
		/// 爆散させる場合は真。
		/// </returns>
		public bool onSplit(CShot shot)
		{
			Random random = CStaticRandom.random;
			Vector2 position = shot.position;
			int difficulty = (ushort)CVolatileData.difficulty;

			// For example, difficulty 0 gives 1.5 and difficulty 2 gives 2.9.
			float speed = 1.5F + difficulty * 0.7F;

			CShot created = CShotManager.enemy.createDelayShot(
				CStateShotDefault.enemy, CStateStatic.aquaMicro, position, 13);

			// The first fragment is aimed along the boss-to-player direction, with a random length
			// between 30% and 90% of speed.
			created.velocity = (CPlayer.instance.position - position)
				.normalize(Vector2.UnitY, random.Next(speed * 0.3F, speed * 0.9F));
			// For speed 2.9, the limit is 8.41.
			created.velocityLimit = speed * speed;

			// The loop body runs 4 + 3 × difficulty times (4 at difficulty 0, 10 at difficulty 2),
			// on top of the aimed fragment.
			for (int count = 4 + difficulty * 3; --count >= 0; )
			{
				created = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy, CStateStatic.aquaMicro, position, 13);

				// Each spray fragment gets a random length in the same range and a random angle
				// over a full turn, plus its own slight downward acceleration.
				created.velocity = CVectorUtil.createVector2(
					random.Next(speed * 0.3F, speed * 0.9F),
					random.nextFloat() * MathHelper.TwoPi);

				created.accelerate = new Vector2(0.0F, 0.05F);
				created.velocityLimit = speed * speed;
			}
			// The source shot is removed here, and true tells the caller the split went ahead.
			shot.kill();
			return true;
		}
	}
}
