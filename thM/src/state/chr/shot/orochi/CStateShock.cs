/*
 * Wraps the default enemy shot state. Once the shot's counter passes its values[0], it re-aims the
 * shot, swaps its graphics and gives it acceleration and a speed cap. It then spawns copies along
 * the same heading and hands the shot to the default state. The random instance turns the shot by
 * a random angle, and the circle instance points it away from its parent. Setup, update, draw and
 * teardown all forward to the wrapped state.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.data;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.shot.orochi
{
	/// <summary>敵弾の基本AIです。</summary>
	internal sealed class CStateShock : CState<CShot, object>
	{
		public static readonly IState<CShot, object> random
			= new CStateShock(anime.CStateStatic.greenDuplex);
		public static readonly IState<CShot, object> circle
			= new CStateShock(anime.CStateStatic.redDuplex);

		private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>Stateのグラフィック部分を書き換えるため、このInterface（対象の）保持します。</summary>
		private readonly IState stateGraphics;

		/// <summary>
		/// <see cref="CStateShock"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		/// <param name="stateGraphics">FSMを書き換える対象の同じAIのFSM。</param>
		private CStateShock(IState stateGraphics)
		{
			// The graphics state queued on the shot and its copies when the trigger fires.
			this.stateGraphics = stateGraphics;
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CShot entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			int counter = entity.counter;
			// values[0] is the per-shot trigger count; this block runs on any update where the
			// counter is above it.
			if(counter > entity.values[0])
			{
				// The difficulty's numeric value sets both the speed cap (3 + level) and the
				// number of copies (level + 1).
				int level = (ushort)CVolatileData.difficulty;

				// Randomかどうか
				if(this == random)
					entity.velocity = CVectorUtil.rotate(entity.velocity, CStaticRandom.random.nextFloat() * MathHelper.TwoPi);
				else
					entity.velocity = CVectorUtil.normalize(entity.position - entity.parent.position, Vector2.UnitY, 0.5f);

				/* エフェクト */
				entity.aiGraphics.nextState = stateGraphics;

				/* 加速度 */
				entity.accelerate = entity.velocity * 0.03f;

				/* 最高速度 */
				entity.velocityLimit = 3.0f + level;

				/* ロジック */
				entity.nextState = adaptee;

				// コピー
				Vector2 position = entity.position;
				// The loop runs with i from level + 1 down to 1, and each copy's acceleration is
				// scaled by 1 - 0.1i. Copies share heading and speed cap but spread along the
				// line. Example: at level 2, the copies get 0.7, 0.8 and 0.9 of the original's
				// acceleration.
				int i = level + 2;
				while(--i > 0)
				{
					// Copies start directly in the default state with the graphics state just
					// queued on the original.
					CShot shot = CShotManager.enemy.create(adaptee, entity.aiGraphics.nextState, position);
					shot.velocity = entity.velocity;
					shot.accelerate = entity.accelerate * (1.0f - i * 0.1f);
					shot.velocityLimit = entity.velocityLimit;
				}
			}
			// Runs on every update, after any trigger, so the default behaviour still applies on
			// the trigger frame.
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CShot entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
