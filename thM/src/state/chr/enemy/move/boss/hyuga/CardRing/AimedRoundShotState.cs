/*
 * Fires a fixed-aim stream of round shots, then hands over to CardRing2.PurpleCardPattern. Setup
 * resets the counter and stores the direction from the enemy to the player in values[0] and
 * values[1]. That direction is not recomputed, so the player can sidestep the whole stream. Update
 * fires a volley on even counters and plays a sound on every third counter.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.CardRing
{

	internal sealed class AimedRoundShotState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new AimedRoundShotState();

		private AimedRoundShotState()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy enemy = (CEnemy)entity.owner;
			Vector2 v = CVectorUtil.normalize(
				CPlayer.instance.position - enemy.position, Vector2.UnitY);
			// The stored direction is read back on each firing tick, so every volley in this state
			// shares the aim taken at setup.
			enemy.values[0] = v.X;
			enemy.values[1] = v.Y;
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			if((counter & 1) == 0)
			{
				CEnemy enemy = (CEnemy)entity.owner;
				Vector2 v = new Vector2(enemy.values[0], enemy.values[1]);
				CPatternShot._roundShot02(enemy.position, v, 6, -0.03f, 20f, 5, 5,
					CAIReflectShot.instance, CStateStatic.aquaCard);
			}
			if(counter % 3 == 0)
				CGame.se.play(EAudioIndex.tan00.getAsset());
			// The counter is checked for exact equality with 90, so the handover happens on that
			// single tick.
			if(counter == 30 * 3)
				entity.nextState = CardRing2.PurpleCardPattern;
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
