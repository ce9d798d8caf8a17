/*
 * Runs a boss attack that sprays four gray shots upward at random tilts every 15 counts. setup
 * first switches the boss's pattern entity to CAIList.reserved at once. It then queues
 * MeiAimedBurstState to follow after a delay of 120 and starts the gauge timer at 40, while update
 * does the firing.
 */
using System;

using Microsoft.Xna.Framework;

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
	/// <summary>
	/// メイ用AIパターンA1です。メイランダム弾を撃ちます。</summary>
	sealed class CAIMeiFreeFall : CState<CVariableOwner, object>
	{
		/// <summary>プライベートコンストラクタ。</summary>
		private CAIMeiFreeFall() { }

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEntity pattern = EBossAI.pattern.getEntity(
				(CEnemy)entity.owner);
			// Committing here makes the reserved state current, so the nextState set two lines
			// below is a separate pending change instead of replacing this one.
			pattern.nextState = CAIList.reserved;
			pattern.commitNextState(false);
			pattern.nextState = ai.MeiAimedBurstState.instance;
			pattern.delayChangeState = 120;
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;
			// Fires whenever the counter is a multiple of 15, for example at 0, 15 and 30.
			if(counter % 15 == 0)
			{
				System.Random r = CStaticRandom.random;
				for(int i = 4; --i >= 0; )
				{
					// NextDouble lies in [0, 1), so the tilt ranges over [-1.5, 1.5) radians,
					// about 86° either side.
					float angle = ((float)r.NextDouble() - 0.5f) * 3f;
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateFreeFall.instance, CStateStatic.grayBall,
						enemy.position);
					shot.vector2Angle = shot.convertToAngleNOOP;
					// Every shot starts at speed 4 along negative Y, and only its angle differs.
					shot.velocity = -Vector2.UnitY * 4;
					shot.angle = angle;
				}
				CGame.se.play(EAudioIndex.tan02.getAsset());
			}
		}

		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }

		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{ /* NOOP */ }
		
		/// <summary>AI用ステート設定インスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			instance = new CAIMeiFreeFall();
	}
}
