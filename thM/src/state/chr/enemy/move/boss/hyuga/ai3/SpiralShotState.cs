/*
 * A boss attack that spawns a shadow at the player's position and fires rotating rings of
 * butterfly shots at fixed intervals. The shots are created in CAIShot state, which is the state
 * the hyuga CAIShadow kills on contact and answers with its own bursts. The shadow is kept in a
 * field of the singleton, so teardown disposes the one made by the most recent setup.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai3
{

	internal sealed class SpiralShotState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new SpiralShotState();
		private CCharacter shadow;

		private SpiralShotState()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			shadow = CGizmoManager.instance.create(CAIShadow.instance,
				CPlayer.instance.position);
			CGame.se.play(EAudioIndex.shadow.getAsset());
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			int counter = entity.counter;
			int difficulty = (ushort)CVolatileData.difficulty;
			// Volley period is 50 − 5 × difficulty; at difficulty 2 it is 40.
			int interval = 30 + 20 - difficulty * 5;
			if(counter % interval == 0)
			{
				// Alternates the spin by volley index: volley 0 spins −1, volley 1 spins +1, and
				// so on.
				int direction = (counter / interval & 1) == 0 ? -1 : 1;
				CGame.se.play(EAudioIndex.tan02.getAsset());
				// At difficulty 2 this gives 24 shots. The quaternion rotates by 2π / 24, so the
				// ring is evenly spaced and starts on the line to the player.
				int shotNum = 12 + difficulty * 6;
				Vector2 pos = ((CEnemy)entity.owner).position;
				Vector2 v = CVectorUtil.normalize(
					CPlayer.instance.position - pos, Vector2.UnitY,
					2f + difficulty * 0.2f);
				Microsoft.Xna.Framework.Quaternion q = Microsoft.Xna.Framework.Quaternion.CreateFromAxisAngle(
					Microsoft.Xna.Framework.Vector3.UnitZ, MathHelper.TwoPi / shotNum);
				for(int i = shotNum; --i >= 0; )
				{
					CShot s = CShotManager.enemy.createDelayShot(CAIShot.instance,
						CStateStatic.grayButterfly, pos, 10);
					s.velocity = v;
					s.angular = 0.01f * direction;
					v = Microsoft.Xna.Framework.Vector2.Transform(v, q);
				}
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			shadow.Dispose();
		}
	}
}
