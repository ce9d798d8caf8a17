/*
 * A boss phase that spawns a 64-shadow ring around the boss and moves the boss between the left
 * and right field edges. While the phase runs, any first child's AI is switched to
 * CoralAimedShotState. Teardown kills every shadow and sends the boss and child back home over 50.
 * It also returns the child's AI to CAIList.reserved.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern2
{

	internal sealed class ShadowRingMoveState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new ShadowRingMoveState();
		private readonly Microsoft.Xna.Framework.Vector2[] target;

		private ShadowRingMoveState()
		{
			var area = CFrame.instance.fieldArea;
			Microsoft.Xna.Framework.Vector2 hp = CEnemy.defaultHomePosition;
			// Targets sit 24 inside the field's left and right edges, at the default home's
			// height.
			target = new []
			{
				new Microsoft.Xna.Framework.Vector2(area.Left + 24, hp.Y),
				new Microsoft.Xna.Framework.Vector2(area.Right - 24, hp.Y)
			};
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy enemy = (CEnemy)entity.owner;
			Microsoft.Xna.Framework.Vector2 center = enemy.position;
			Microsoft.Xna.Framework.Vector2 v = Microsoft.Xna.Framework.Vector2.UnitX;
			var q = Microsoft.Xna.Framework.Quaternion.CreateFromAxisAngle(
				Microsoft.Xna.Framework.Vector3.UnitZ, (float)Math.PI / 32f);
			for(int i = 64; --i >= 0; )
			{
				CShadow shadow = (CShadow)CEnemyManager.shadow.create(CAIShadow.instance,
					CStateStatic.shadowBall, center);
				shadow.life = 999;
				shadow.parent = enemy;
				shadow.linkDamageDecay = 0.2f;
				// i counts down while the direction rotates from UnitX, so index 63 sits at angle
				// 0 and index 0 at 63π/32.
				shadow.values[0] = i;
				shadow.values[1] = v.X;
				shadow.values[2] = v.Y;
				shadow.overAndKill = false;
				v = Microsoft.Xna.Framework.Vector2.Transform(v, q);
			}
			CGame.se.play(EAudioIndex.shadow.getAsset());
			// The child is optional, so the null check guards both here and in teardown.
			if(enemy.childs[0] != null)
				enemy.childs[0].aiList[0].nextState = CoralAimedShotState.instance;
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			int counter = entity.counter;
			if(entity.counter % (30 * 11 + 20) == 0)
			{
				CEnemy enemy = (CEnemy)entity.owner;
				// Every 350 counts the boss starts a 340-long move. The target alternates: counter
				// 0 goes left, 350 goes right and 700 goes left. Each duration is shorter than the
				// period.
				enemy.moveSlowdown(target[counter / (30 * 11 + 20) & 1], 30 * 11 + 10);
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			CEnemyManager.shadow.ForEach(CEnemyManager.allKill);
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.moveSlowdown(enemy.homePosition, 50);
			if(enemy.childs[0] != null)
			{
				CEnemy child = (CEnemy)enemy.childs[0];
				child.aiList[0].nextState = CAIList.reserved;
				child.moveSlowdown(child.homePosition, 50);
			}
		}
	}
}
