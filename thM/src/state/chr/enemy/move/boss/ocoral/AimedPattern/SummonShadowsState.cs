/*
 * Runs a summon sequence keyed to exact counter values. At 0 it plays a sound and spawns a hidden
 * explosion gizmo. At 60 it summons two rows of shadows and sets the enemy's decay to 3. At 180 it
 * switches to AimedBurstState. All other counters do nothing.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.gizmo;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
	internal sealed class SummonShadowsState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new SummonShadowsState();
		private const int EXPIRES = 60;

		private SummonShadowsState()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			switch(entity.counter)
			{
				case 0:
					CGame.se.play(EAudioIndex.power0.getAsset());
					CGizmoManager.instance.create(CStateExplode.hidden, enemy.position);
					break;
				case EXPIRES:
					summon(enemy);
					enemy.decay = 3f;
					break;
				case EXPIRES * 3:
					entity.nextState = AimedBurstState.instance;
					break;
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
		private void summon(CEnemy enemy)
		{
			CGame.se.play(EAudioIndex.shadow.getAsset());
			Microsoft.Xna.Framework.Vector2 p = enemy.position;
			// Each side gets difficulty + 3 shadows.
			int num = (ushort)CVolatileData.difficulty + 3;
			// Spacing example: a field 384 wide at difficulty 1 gives num 4, so x = 384 / 5 × 0.55
			// = 42.24.
			float x = CFrame.instance.fieldArea.Width / (float)(num + 1) * .55f;
			int l = 0;
			// j = 1 runs first and steps right, taking indices 0 to num − 1. j = 0 steps left and
			// takes num to 2·num − 1.
			for(int j = 2; --j >= 0; )
			{
				int direction = j == 0 ? -1 : 1;
				float startX = p.X;
				for(int i = num; --i >= 0; )
				{
					// Every shadow starts at the enemy's position; only its home differs.
					CShadow sha = (CShadow)CEnemyManager.shadow.create(CStateShadowBase.noop,
						CStateStatic.shadowBall, p);
					sha.parent = enemy;
					sha.life = 9999;
					// Leaves one AI slot and starts it in CoralHomeWaitState, which receives the
					// home position set below.
					sha.aiList.Count = 1;
					sha.aiList[0].nextState = CoralHomeWaitState.instance;
					sha.values[0] = l++;
					// Homes step outward from the enemy's X: +42.24, +84.48 and so on, at the
					// enemy's current Y.
					sha.homePosition = new Microsoft.Xna.Framework.Vector2(startX += x * direction, p.Y);
				}
			}
		}
	}
}
