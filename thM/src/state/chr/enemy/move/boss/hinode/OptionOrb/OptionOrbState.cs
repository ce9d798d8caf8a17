/*
 * Runs a spell in which four option enemies ring the boss's home while the boss fires the bullet
 * events stored under one key of the GunPortDefinition table. setup resets both counters, sets
 * decay, moves the boss home and spawns the options. update plays the bullet events on each call
 * and raises decay at fixed counts. teardown kills the options, whose list belongs to the single
 * shared instance.
 */
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.ex;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.OptionOrb {
	/// <summary>
	/// 日の出スペルカード2: 周囲に据えたオプションと共に撃つ状態です。
	/// </summary>
	internal sealed class OptionOrbState : CState<CVariableOwner, object> {
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_02s"];
		private readonly List<CCharacter> optionList = new List<CCharacter>();
		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			entity.resetCounter();
			owner.resetCounter();
			// decay starts at 3 × DACAY_RATE; update raises it to 4× at owner counter 240 and to
			// 6× at 480.
			owner.decay = CStateHinode.DACAY_RATE * 3;
			owner.moveSlowdown(owner.homePosition, 30);
			const int GUN = 4;
			for(int i = GUN; --i >= 0; ) {
				// Each option sits 64 pixels from home, at (0,64) turned by i × π/2: i = 0 gives
				// (0,64) and i = 1 gives (-64,0).
				CEnemy opt = CEnemyManager.enemy.create(CAIEX.EX_HINODE_OPTION01,
					CStateStatic.shadowBall, owner.homePosition + Vector2.Transform(new Vector2(0f, 64f),
						Quaternion.CreateFromAxisAngle(Vector3.UnitZ, i * MathHelper.TwoPi / GUN)));
				opt.parent = owner;
				opt.linkDamageDecay = 1f;
				optionList.Add(opt);
			}
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			CEnemy owner = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(owner, bulletGroup);
			if(owner.counter == 240) { owner.decay = CStateHinode.DACAY_RATE * 4; }
			else if(owner.counter == 480) { owner.decay = CStateHinode.DACAY_RATE * 6; }
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// Kills every option added since the last teardown and empties the list, so the next
			// setup starts from none.
			foreach(CCharacter opt in optionList) { opt.kill(); }
			optionList.Clear();
		}
		public static readonly IState<CVariableOwner, object> instance = new OptionOrbState();
		private OptionOrbState() { }
	}
}
