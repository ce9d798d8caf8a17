/*
 * Fires aimed wide shots every third counter, then picks a next state by the enemy's height. The
 * shot is aimed fresh each time, at a speed of 3 + 0.6 × difficulty. Each volley is spread by
 * π/60.
 */
using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim
{

	internal sealed class AimedWideShotState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new AimedWideShotState();
		/// <summary>
		/// The centre Y is captured once, when the singleton is built.
		/// </summary>
		private readonly float threshold = CFrame.instance.centerV2.Y;

		private AimedWideShotState()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			entity.resetCounter();
			CGame.se.play(EAudioIndex.tan01.getAsset());
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			int counter = entity.counter;
			if(counter % 3 == 0)
			{
				CEnemy e = (CEnemy)entity.owner;
				// Counter 24 is the first volley that also queues a next state; it still fires.
				// The choice is CAIList.reserved when the enemy's Y is past the centre threshold,
				// else ExpiringToggleState.ShortTimer. It is made again on each later volley while
				// this state stays.
				if(counter / 3 >= 8)
					entity.nextState = e.position.Y > threshold ?
						CAIList.reserved : ExpiringToggleState.ShortTimer;
				Vector2 direction = CVectorUtil.normalize(
					CPlayer.instance.position - e.position, Vector2.UnitY,
					3f + (ushort)CVolatileData.difficulty * 0.6f);
				CPatternShot._wideShot01(e.position, direction, (float)(Math.PI / 60.0), 2, 5,
					CStateStatic.purpleReverseRice);
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
