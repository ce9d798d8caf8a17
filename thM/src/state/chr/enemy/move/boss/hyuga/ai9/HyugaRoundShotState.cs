/*
 * Layers three difficulty-scaled bullet patterns on one counter. The first is an aimed ring burst
 * on a difficulty-dependent interval. The second is a radial spread every 5 frames, whose angle
 * offset flips every 30 frames. The third drops petals at random points in the top 160 pixels of
 * the field every other frame. setup only resets the counter and sets decay to 6.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai9 {
	internal sealed class HyugaRoundShotState : CState<CVariableOwner, object> {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new HyugaRoundShotState();

		/// <summary>
		/// Rectangle is a value type, so this copy is taken once, when the singleton is built.
		/// </summary>
		private readonly Rectangle field = CFrame.instance.fieldArea;

		private HyugaRoundShotState() {
		}
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
			CEnemy character = (CEnemy)entity.owner;
			character.decay = 6f;
		}

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			int counter = entity.counter;
			int difficulty = (ushort)CVolatileData.difficulty;
			CEnemy c = (CEnemy)entity.owner;
			Vector2 pos = c.position;
			// The interval is 180 frames at difficulty 0 and 150 at difficulty 3, and counter 0
			// fires at once.
			if (counter %
				(180 - difficulty * 10) == 0) {
				CGame.se.play(EAudioIndex.tan00.getAsset());
				CPatternShot._roundShot02(
					pos,
					CVectorUtil.normalize(CPlayer.instance.position - pos, Vector2.UnitY),
					5, -0.1f, 3, 8 + difficulty * 4, 10,
					CStateStatic.greenRing);
			}
			if (counter % 5 == 0) {
				CGame.se.play(EAudioIndex.tan01.getAsset());
				int maxBullet = 18 + difficulty * 6;
				// The offset is half the gap between bullets. Difficulty 1 gives 24 bullets 15°
				// apart, so frames 30–59 of each 60 shift the spread by 7.5°.
				float rotate = MathHelper.TwoPi / maxBullet * 0.5f;
				CPatternShot._roundShot01(
					pos,
					CVectorUtil.rotate(
						Vector2.UnitY,
						(counter % 60 < 30) ? 0 : rotate),
					maxBullet, 10, CStateStatic.magentaCard);
			}
			if ((counter & 1) == 0) {
				// One petal is dropped at difficulty 0 or 1, and two at difficulty 2 or 3.
				int total = (int)(difficulty * 0.5f) + 1;
				while (--total >= 0) {
					Random r = CStaticRandom.random;
					// pos is a copied Vector2, so overwriting it for the petals leaves the boss
					// where it is.
					pos.X = r.Next(field.Left, field.Right);
					pos.Y = r.Next(field.Top, field.Top + 160);
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateShotDefault.enemy, CStateStatic.orchidPetal,
						pos, 20);
					shot.accelerate = new Vector2(
						0, r.Next(0.03f, 0.1f));
					shot.velocityLimit = r.Next(1f, 4f);
				}
			}
		}

		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
		}

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState
		) {
		}
		#endregion
	}
}
