/*
 * Enemy shot state that falls. Horizontal speed decays by 2% per update while vertical speed gains
 * 0.05, capped at 3.5. Once it falls near that cap almost straight down, it drops a white ball
 * every 20 counts, up to a limit tracked in patternCount. draw adds a star overlay whose colour
 * shows whether any ball has been dropped.
 */
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using System;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.shot.mei
{
	/// <summary>鵯メインショットのフリーフォール状態です。</summary>
	sealed class CStateFreeFall : CState<CShot, object>
	{
		/// <summary>この状態を示すインスタンスです。</summary>
		public readonly static IState<CShot, object> instance =
			new CStateFreeFall();

		/// <summary>武器弾の基本挙動です。</summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>鵯メインショットのフリーフォール状態です。</summary>
		private CStateFreeFall() { }

		/// <summary>この状態の開始処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			// patternCount counts dropped balls, so resetting it restarts both the drop limit and
			// the orange star.
			entity.patternCount = 0;
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>この状態の更新処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			Vector2 pos = entity.position;
			Vector2 v2 = entity.velocity;

			v2.X *= 0.98f;
			// Starting from a Y speed of 0, it passes 3.4 after about 69 updates, so drops cannot
			// begin sooner.
			v2.Y = MathHelper.Min(v2.Y + 0.05f, 3.5f);
			entity.velocity = v2;
			if ((entity.counter % 20 == 0) && (v2.Y > 3.4f)
				&& Math.Abs(v2.X) < 0.1f)
			{
				CShot shot = null;
				// The post-increment compares the old value, so drops happen at patternCount 0
				// through 6, seven balls in all. Later checks still increment it but create
				// nothing.
				if ((entity.patternCount++) <= 6)
				{
					shot = CShotManager.enemy.create(
						adaptee, CStateStatic.whiteBall, pos);
					shot.vector2Angle = shot.convertToAngleNOOP;
					// Each dropped ball is a default enemy shot moving at 88% of the faller's
					// current velocity.
					shot.velocity = v2 * 0.88f;
				}
			}
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>この状態の描画時処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
			// The star is orange before the first drop and aqua afterwards. The entity is passed
			// as its own private members to the graphics state.
			IState state = entity.patternCount == 0 ?
				CStateStatic.orangeMicroStar :
				CStateStatic.aquaMicroStar;
			state.draw(entity, entity, gameTime);
		}

		/// <summary>この状態の終了処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(
			CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
