/*
 * Sends a boss back toward its home position and queues its next attack. setup sets decay to 10,
 * points the move entity at CAIMoveHome, and gives the pattern entity MeiAimedVolleyState with a
 * delay of 180. update, draw and teardown do nothing, so the state only stages these changes.
 */
using Microsoft.Xna.Framework;

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
	/// <summary>メイ用AIパターンその2です。</summary>
	sealed class CAIMeiReturnHome : CState<CVariableOwner, object>
	{
		/// <summary>シングルトンインスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			instance = new CAIMeiReturnHome();

		/// <summary>プライベートコンストラクタ。</summary>
		private CAIMeiReturnHome() { }

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.decay = 10;
			// The move and pattern entities are separate state machines on the same enemy, both
			// fetched through EBossAI.
			EBossAI.move.getEntity(enemy).nextState = CAIMoveHome.instance;
			CEntity pattern = EBossAI.pattern.getEntity(enemy);
			pattern.delayChangeState = 180;
			pattern.nextState = ai.MeiAimedVolleyState.instance;
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }

		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }

		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{ /* NOOP */ }
	}
}
