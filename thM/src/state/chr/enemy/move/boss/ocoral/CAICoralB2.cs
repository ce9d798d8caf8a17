/*
 * Holds two Coral phases. CAICoralB2 has only a setup: it sends the boss home, switches the
 * pattern AI to CAIList.reserved at once, queues RadialShotState on that AI after a delay of 120,
 * and starts the gauge timer at 40. CAICoralB2S is a spell card that starts from CoralRetreatState
 * and drops eight items when it ends.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
	/// <summary>
	/// コーラル B 戦の 2 番目の通常攻撃です。
	/// </summary>
	sealed class CAICoralB2 : CState<CVariableOwner, object>
	{
		private CAICoralB2() { }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.moveSlowdown(enemy.homePosition, 40);
			CEntity pattern = EBossAI.pattern.getEntity(enemy);
			// Committing reserved now, instead of leaving it for the pattern AI's next update,
			// means the queued RadialShotState follows reserved rather than the pattern that was
			// running.
			pattern.nextState = CAIList.reserved;
			pattern.commitNextState(false);
			pattern.nextState = RadialPattern.RadialShotState.instance;
			pattern.delayChangeState = 120;
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
		}
		public static readonly IState<CVariableOwner, object>
			instance = new CAICoralB2();
	}

	/// <summary>
	/// コーラル B 戦のスペルカード 2 です。コーラルが退き、オーラルが減速弾を撒きます。
	/// </summary>
	[CSpellCard]
	internal sealed class CAICoralB2S : CStateSpellModeBase
	{
		public static readonly IState<CVariableOwner, object> instance
			= new CAICoralB2S();
		private CAICoralB2S() : base(2500000, 7.0f,
			CONTENT.texTextSpellCard1, new Rectangle(0, 576, 436, 46)) { }
		protected override IState stateSpellBG { get { return CAISpellBG.instance; } }
		protected override IState stateFirstBullet { get { return DecelerateShot.CoralRetreatState.instance; } }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			base.teardown(entity, privateMembers, nextState);
			// Unlike CAIGenyaSpellBase and CAIHyugaA5S, this card adds no big power item.
			CItemManager.instance.create(((CEnemy)entity.owner).position, 8);
		}
	}
}
