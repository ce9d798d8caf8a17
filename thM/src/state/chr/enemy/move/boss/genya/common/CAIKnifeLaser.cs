/*
 * Laser state for the knife pattern. It hands setup, update, draw and teardown to the ordinary
 * laser state and adds shot splitting on top. Setup puts a judge action into the laser's first
 * judgeStock slot. While the laser has life, update runs that action over every enemy shot on each
 * even frame after the laser's delay. When the laser hits a shot whose state implements
 * ISplitable, the shot either dies or, once it is older than 10 frames, bursts into random delayed
 * child shots and then dies.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.genya.common
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.laser;
	using brarozo.thM.state.chr.shot;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// ナイフ(レーザー)
	/// </summary>
	internal sealed class CAIKnifeLaser : CState<CLaser, object>
	{
		/// <summary>
		/// Wrapped state that gives the ordinary laser behaviour; this class only adds the split
		/// check.
		/// </summary>
		private readonly IState<CLaser, object> adaptee = CStateLaser.instance;
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CAIKnifeLaser()
		{
		}
		/// <summary>
		/// 破裂：分割弾
		/// </summary>
		/// <param name="chr">分裂元のキャラ</param>
		private static void shotChild(CCharacter chr)
		{
			Random random = CStaticRandom.random;
			Vector2 pos = chr.position;
			// Speed and child count grow with difficulty cast to ushort: at value 2, speed is 2 +
			// 3 = 5 and four children are made.
			float speed = 2f + (ushort)CVolatileData.difficulty * 1.5f;
			int count = 2 + (ushort)CVolatileData.difficulty;
			while (--count >= 0)
			{
				// Children appear after a 10-update delay instead of the default 15.
				CShot shot = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy,
						CStateStatic.limeMicro, pos, 10);
				// Each child starts from a random value between 0.3 and 0.9 times speed (1.5 to
				// 4.5 when speed is 5) and a random angle in [0, 2π).
				shot.velocity = CVectorUtil.createVector2(
						random.Next(speed * 0.3f, speed * 0.9f),
						random.nextFloat() * MathHelper.TwoPi);
				shot.accelerate = new Vector2(0f, 0.05f);
				// velocityLimit is given as a squared speed: with speed 5 it is 25.
				shot.velocityLimit = speed * speed;
			}
			// The parent shot is removed only after all its children have been created.
			chr.kill();
		}
		/// <summary>
		/// エンティティの初期化を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		public override void setup(CLaser entity, object privateMembers)
		{
			adaptee.setup(entity, privateMembers);
			// The closure captures this laser, so each laser's slot tests shots against that same
			// laser.
			entity.judgeStock[0] = e =>
			{
				CCharacter chr = (CCharacter)e;
				ISplitable splitState = chr.currentState as ISplitable;
				// Only shots that are splittable, alive and reported by this laser's hitTest as
				// touching it are handled.
				if (splitState != null && chr.life > 0 && entity.hitTest(chr) > 0)
				{
					// When onSplit returns true, the shot simply dies and makes no children.
					if (splitState.onSplit(chr as CShot))
					{
						chr.kill();
					}
					else if (chr.counter > 10)
					{
						// When onSplit returns false, only shots whose counter is above 10 burst;
						// younger shots are left as they are.
						shotChild(chr);
					}
				}
			};
		}
		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void update(CLaser entity, object privateMembers,
				GameTime gameTime)
		{
			adaptee.update(entity, privateMembers, gameTime);
			int count = entity.counter;
			// The check runs only on even counters: with a delay of 30 it runs at 32, 34, 36 and
			// so on, while the laser has life.
			if (count > entity.delay && (count & 1) == 0 && entity.life > 0)
			{
				// Scans the whole enemy shot pool; the judge action itself picks out the
				// splittable hits.
				CShotManager.enemy.ForEach(entity.judgeStock[0]);
			}
		}
		/// <summary>
		/// 状態を描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void draw(CLaser entity, object privateMembers,
				GameTime gameTime)
		{
			// Drawing and teardown are those of the wrapped laser, unchanged.
			adaptee.draw(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// エンティティの終了処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="nextState">次に設定される状態。</param>
		public override void teardown(CLaser entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
		/// <summary>
		/// このステートのインスタンスを取得します。
		/// </summary>
		[SuppressMessage("Microsoft.Performance",
				"CA1802: UseLiteralsWhereAppropriate", Justification = "冗長")]
		public static readonly IState<CLaser, object> instance = new CAIKnifeLaser();
	}
}
