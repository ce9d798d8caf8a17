/*
 * Drives a shadow character that mirrors the player horizontally across the field centre, keeping
 * the player's Y. On odd counters it steers toward the mirrored point and hit-tests enemy shots
 * against itself. Every hit shot in CAIShot state is killed and answered with a random burst. If
 * any were killed, it plays a sound and fires one aimed shot. Teardown plays a sound, spawns an
 * explosion gizmo and disposes the graphics AI that setup switched to CStateShadowTail.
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
using brarozo.thM.entity.game.manager;
using CStateShadowTail = brarozo.thM.state.chr.enemy.anime.CStateShadowTail;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai3
{

	internal sealed class CAIShadow : CState<CCharacter, object>
	{

		public static readonly IState<CCharacter, object> instance = new CAIShadow();
		/// <summary>
		/// Captured once, when the singleton is built.
		/// </summary>
		private readonly Vector2 center = CFrame.instance.centerV2;
		/// <summary>
		/// A single buffer serves every shadow running this singleton state; hitTest fills it and
		/// returns how many entries are valid.
		/// </summary>
		private readonly CShot[] buffer = new CShot[16];

		private CAIShadow()
		{
		}

		public override void setup(CCharacter entity, object privateMembers)
		{
			entity.resetCounter();
			entity.aiGraphics.nextState = CStateShadowTail.instance;
			entity.hitArea = 8f;
		}
		public override void update(CCharacter entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			entity.aiGraphics.update(gameTime);
			if((entity.counter & 1) != 0)
			{
				Vector2 pos = entity.position, p = CPlayer.instance.position;
				// Reflects the player's X about the centre. For example, centre X 192 and player X
				// 100 give 284.
				Vector2 invo = new Vector2(center.X - (p.X - center.X), p.Y);
				// The velocity is the whole remaining offset to the mirrored point, not a unit
				// direction.
				entity.velocity = invo - pos;
				int count = CShotManager.enemy.hitTest(entity, buffer);
				// Walks down from the last hit. Each hit that is not a CAIShot lowers count, so
				// count ends as the number of shots killed.
				for(int i = count; --i >= 0; )
				{
					CShot s = buffer[i];
					if(s.currentState is CAIShot)
					{
						buffer[i].kill();
						shotRandom(entity);
					}
					else
					{
						--count;
					}
				}
				if(count > 0)
				{
					CGame.se.play(EAudioIndex.tan00.getAsset());
					shotStraight(entity);
				}
			}
		}
		public override void draw(CCharacter entity, object privateMembers, GameTime gameTime)
		{
			entity.aiGraphics.draw(gameTime);
		}
		public override void teardown(CCharacter entity, object privateMembers, IState nextState)
		{
			CGame.se.play(EAudioIndex.enep00.getAsset());
			CGizmoManager.instance.create(CStateExplode.enep, entity.position);
			entity.aiGraphics.Dispose();
		}

		private void shotRandom(CCharacter entity)
		{
			Random rnd = CStaticRandom.random;
			// The difficulty is read through a ushort cast and used as a plain integer multiplier
			// below.
			int difficulty = (ushort)CVolatileData.difficulty;
			Vector2 p = entity.position;
			// Fires 2 + 4 × difficulty shots. At difficulty 2 that is 10 shots: i = 5 and i = 0
			// are duplex shots and the other eight are micro shots.
			for(int i = 2 + difficulty * 4; --i >= 0; )
			{
				CShot s = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy,
					i % 5 == 0 ? CStateStatic.orangeDuplex : CStateStatic.orangeMicro, p, 5);
				// Speed is rnd.Next(2f, 3f) plus 0.5 per difficulty level, aimed at a uniformly
				// random angle.
				s.velocity = CVectorUtil.createVector2(rnd.Next(2f, 3f) + difficulty * 0.5f,
					MathHelper.TwoPi * rnd.nextFloat());
			}
		}
		private void shotStraight(CCharacter entity)
		{
			Vector2 pos = entity.position;
			CShot s = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy,
				CStateStatic.orangeDuplex, pos, 8);
			// Aims at the player with speed 3 + 0.5 × difficulty.
			s.velocity = CVectorUtil.normalize(
				CPlayer.instance.position - pos, Vector2.UnitY,
				3f + (ushort)CVolatileData.difficulty * 0.5f);
		}
	}
}
