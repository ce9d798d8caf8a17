/*
 * Rotating laser built around CAIKnifeLaser: setup, update, draw and teardown each call that
 * shared adaptee first and then add their own steps. create spawns the laser from the enemy laser
 * manager at the parent's position with an 80-frame delay and links it to the parent. setup
 * replaces the angle and velocity converters with NOOP ones and aims the beam along +Y. At counter
 * 80 the spin starts at a rate set by difficulty and direction, and at counter 160 the laser is
 * killed. On every update the laser either follows its parent or dies if it has none. left and
 * right differ only in spin sign and graphic.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.laser;
using brarozo.thM.entity.game.flyweight;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai3 {
	/// <summary>
	/// 回転するレーザーの実装です。
	/// </summary>
	internal sealed class CAILaser : CState<CLaser, object> {
		//=============================================================================
		// nonpublic定数・定数ライク宣言。
		/// <summary>
		/// 左回りのレーザー
		/// </summary>
		public static readonly CAILaser left = new CAILaser(1, CStateGraphics.violetBig);
		public static readonly CAILaser right = new CAILaser(-1, CStateGraphics.limeBig);
		private static readonly IState<CLaser, object> adaptee = CAIKnifeLaser.instance;
		//=============================================================================
		// メンバ変数。
		private readonly int dir;
		private readonly IState stateGraphic;
		public CLaser create(CCharacter parent) {
			// The manager receives this instance together with its graphic state and the fixed
			// size (32, 446); the parent link is set afterwards, before the laser is returned.
			CLaser created = CLaserManager.enemy.create(this, this.stateGraphic, parent.position, new Vector2(32f, 446f));
			created.delay = 80;
			created.parent = parent;
			return created;
		}
		//=============================================================================
		// public関数。
		public override void setup(CLaser entity, object privateMembers) {
			adaptee.setup(entity, privateMembers);
			// The NOOP converters are installed before the angle is set on the next line, and they
			// stay in place while update rewrites velocity every frame.
			entity.vector2Angle = entity.convertToAngleNOOP;
			entity.angle2Vector = entity.convertToVelocityNOOP;
			entity.setAngleFromVector(Vector2.UnitY);
		}

		private CAILaser(int dir, IState stateGraphic) {
			this.dir = dir;
			this.stateGraphic = stateGraphic;
		}

		public override void update(CLaser entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime) {
			adaptee.update(entity, privateMembers, gameTime);
			switch (entity.counter) {
				case 80:
					// The spin is one full turn divided over 95 - 5 × difficulty steps and signed
					// by dir. For example, difficulty 0 gives 2π/95 ≈ 0.066 and difficulty 3 gives
					// 2π/80 ≈ 0.079; left turns with +1 and right with -1.
					entity.angular =
						MathHelper.TwoPi / (95f - (ushort)CVolatileData.difficulty * 5f) * this.dir;
					break;
				case 160: 
					entity.kill(); 
					break;
			} 
			// This check runs after the switch on every update, so a laser whose parent has been
			// cleared is killed before counter 160. Otherwise its velocity becomes the gap to the
			// parent, which pulls the beam back onto it.
			if(entity.parent == null) 
				entity.kill();
			else
				entity.velocity = (entity.parent.position - entity.position); }

		public override void draw(CLaser entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime) {
			adaptee.draw(entity, privateMembers, gameTime);
		}

		public override void teardown(CLaser entity, object privateMembers, IState nextState) {
			adaptee.teardown(entity, privateMembers, nextState);
		}
		//=============================================================================
	}
}
