/*
 * Drives an enemy that fires bursts aimed at the player. Setup restarts the counter, and update
 * splits that counter into ten-frame cycles. The first frame of each cycle plays a sound, and the
 * next three frames each spawn a small cluster of delayed shots toward the player. At the start of
 * the fourth cycle the state hands its AI slot to CAIList.reserved.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.entity;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.orochi;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.enemy.pattern;
using brarozo.nineball.util.math;
using brarozo.thM.state.chr.shot;
using brarozo.thM.entity.game.flyweight;
using System;
using brarozo.thM.data;
using brarozo.thM.core;
using brarozo.nineball.graphics.image;
using brarozo.thM.entity.game.flyweight.chr.ai;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage00.Stage7.Ai
{
	/// <summary>
	/// 幽体Eの自機狙い弾を放つ状態遷移です。
	/// </summary>
	internal sealed class ShadowShotAI : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new ShadowShotAI();
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private ShadowShotAI()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CShadow owner = (CShadow)(entity.owner);
			// The counter is restarted so that cycle numbering in update begins at zero on entry.
			entity.resetCounter();
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int t = entity.counter;
			// n is the cycle index and t the frame within it; for example, counter 23 gives n = 2,
			// t = 3, which is a firing frame.
			int n = t / 10;
			t %= 10;
			CEnemy owner = (CEnemy)(entity.owner);
			if (t == 0)
			{
				CGame.se.play(EAudioIndex.tan02.getAsset());
				// n reaches 3 only at counter 30, after firing on counters 1-3, 11-13 and 21-23,
				// so nine firing frames come before the hand-off.
				if (n == 3) entity.nextState = CAIList.reserved;
			}
			else if (t < 4)
			{
				EDifficulty difficulty = CVolatileData.difficulty;
				// The random spread grows with the difficulty's numeric value; a value of 2 gives
				// a blur length of 0.2 on each axis.
				float blurLength = ((ushort)difficulty * 0.1f);
				Random generator = CStaticRandom.random;
				Vector2 position = owner.position;
				Vector2 velocity = (CPlayer.instance.position - position).normalize(Vector2.UnitY);
				// en() true gives two shots per firing frame, otherwise three.
				int count = (difficulty.en() ? 2 : 3);
				while (--count >= 0)
				{
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateShotDefault.enemy,
						CStateStatic.orangeRiceRotate,
						position +
							new Vector2(generator.nextBlur(4.0f), generator.nextBlur(4.0f)),
						5);
					// The loop counts down, so with three shots the multipliers are 2.5, 2.0 and
					// 1.5, and with two shots they are 2.0 and 1.5; the cluster strings out along
					// the aim line, and the blur jitters each velocity.
					shot.velocity =
						velocity * (1.5f + count * 0.5f) +
						new Vector2(generator.nextBlur(blurLength), generator.nextBlur(blurLength));
				}
			}
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
