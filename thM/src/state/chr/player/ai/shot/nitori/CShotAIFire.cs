/*
 * Shot task variant that runs the base fan-shot logic every update. On counter 0 it also launches
 * one laser from the player with an upward velocity and growing scale. The task disposes itself
 * once the counter reaches a power-dependent limit from timingList.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using brarozo.nineball;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
namespace brarozo.thM.state.chr.player.ai.shot.nitori
{
	/// <summary>にとりAI状態です。</summary>
	sealed class CShotAIFire : CShotAIBasic
	{
		/// <summary>この状態を示すインスタンスです。</summary>
		public readonly static IState<CEntity, object> instance =
			new CShotAIFire();

		/// <summary>SEを参照します。</summary>
		static readonly string seAssetName =
			EAudioIndex.shot01.getAsset();

		/// <summary>にとりAI状態です。</summary>
		private CShotAIFire() { }

		/// <summary>更新。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CEntity entity,
			object privateMembers, GameTime gameTime)
		{
			base.update(entity, privateMembers, gameTime);
			int counter = entity.counter;
			// timingList is indexed by powerLevel (0 to 5), so higher power ends the task sooner:
			// 30 counts at level 0 and 5 at level 5.
			int count = timingList[(int)CPlayer.instance.powerLevel];
			if (counter == 0)
			{
				CGame.se.play(seAssetName);
				// The laser is created with a (12, 0) vector, then given an upward velocity of 12,
				// scaleDelta (0, 6), scaleThreshold 4000, teeth 0.2 and a dark grey colour.
				var laser = CLaserManager.player.create(CStatePlayerLaserBase.basic,
					CStateGraphics.aquaCard, CPlayer.instance.position,
					new Vector2(12f, 0f));
				// vector2Angle is set to the laser's own velocity-based conversion.
				laser.vector2Angle = laser.convertToAngleFromVelocity;
				laser.velocity = new Vector2(0f, -12f);
				laser.scaleDelta = new Vector2(0f, 6f);
				laser.scaleThreshold = 4000f;
				laser.teeth = 0.2f;
				laser.color = new Color((byte)64, (byte)64, (byte)64);
			}
			else if (counter >= count) { entity.Dispose(); }
		}

		/// <summary>タイミング。</summary>
		readonly int[] timingList = { 30, 20, 15, 10, 8, 5 };
	}
}
