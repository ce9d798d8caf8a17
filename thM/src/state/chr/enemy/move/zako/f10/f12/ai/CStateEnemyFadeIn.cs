/*
 * Enemy entry state: the enemy starts tiny, fully transparent and invincible, and drifts down and
 * outward while its alpha eases in over 60 frames. It then becomes hittable and hands control to
 * AimedBurstState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f12.ai
{
	sealed class CStateEnemyFadeIn : CState<CVariableOwner, object>
	{
		private CStateEnemyFadeIn() { }

		public static readonly IState<CVariableOwner, object> instance =
			new CStateEnemyFadeIn();

		public override void setup(CVariableOwner entity,
			object privateMembers)
		{
			entity.resetCounter();
			CEnemy owner = (CEnemy)entity.owner;
			owner.decay = 1F;
			// Sets the sign of the horizontal drift so the enemy moves away from the center: one
			// right of the frame's center gets +0.1 on X, one at or left of it gets -0.1.
			int direction = owner.position.X > CFrame.instance.centerV2.X ?
				1 : -1;
			owner.velocity = new Vector2(0.1F * direction, 0.25F);
			owner.animationSprite.scale = new Vector2(0.2F);
			owner.color = Color.TransparentWhite;
			owner.hitAreaB = -65535F;
			owner.invincible = true;
		}

		public override void update(CVariableOwner entity,
			object privateMembers, GameTime gameTime)
		{
			CEnemy owner = (CEnemy)entity.owner;
			int cnt = entity.counter;
			// The null check on nextState makes the handoff happen only once.
			if(cnt >= 60 && entity.nextState == null)
			{
				owner.invincible = false;
				entity.nextState = AimedBurstState.instance;
			}
			owner.color.A = (byte)CInterpolate.lerpClampOutQuad(
				0F, 255F, cnt, 60F);
		}

		public override void draw(CVariableOwner entity,
			object privateMembers, GameTime gameTime)
		{
		}

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState)
		{
		}
	}
}
