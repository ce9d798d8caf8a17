/*
 * Scripts a bomb entity through two curved moves and a paired laser, keyed off its counter. At 0
 * it starts a Hermite move toward a random point 64 units away, and at KEYFRAME (25) it starts a
 * move back to its home position. At 50 it fires two lasers, spawns an explosion, plays a sound
 * and kills itself. Each move takes the previous end tangent as its start tangent, so the two legs
 * share a tangent where they meet.
 */
using System;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;
using brarozo.thM.core;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.ai;
using brarozo.thM.data;

namespace brarozo.thM.state.chr.laser.player
{
	/// <summary>ボム(諏訪子)の基本AIです。</summary>
	internal sealed class CStateSuwako : CStateBombBase
	{
		public static readonly IState<CLaser, object> instance = new CStateSuwako();
		public const int EXPIRES = 75;
		/// <summary>
		/// The length of each move leg in counts; the laser fires at twice this count.
		/// </summary>
		private const int KEYFRAME = 25;
		private static readonly Quaternion rotatePlus = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);
		private static readonly Quaternion rotateMinus = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -MathHelper.PiOver2);

		/// <summary>
		/// <see cref="CStateSuwako"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private CStateSuwako()
		{
		}

		/// <summary>ランダムな角度を取得します。</summary>
		private static float randomRadian
		{
			// Scales nextFloat to a full turn in radians.
			get { return CStaticRandom.random.nextFloat() * MathHelper.TwoPi; }
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CLaser entity, object privateMembers)
		{
			entity.aiMove.autoDispose = false;
			base.setup(entity, privateMembers);
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CLaser entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			switch(counter)
			{
			case 0:
				move1(entity);
				break;
			case KEYFRAME:
				move2(entity);
				break;
			case KEYFRAME * 2:
				laser(entity);
				entity.kill();
				break;
			}
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>ランダムな位置への移動を開始します。</summary>
		/// <param name="entity">CThis Entity.</param>
		private void move1(CLaser entity)
		{
			CMoveAI ai = entity.aiMove;
			/* ロジック */
			ai.tangent1 = ai.tangent2;
			// The new end tangent has length 300 and points in a random direction.
			ai.tangent2 = CVectorUtil.createVector2(300.0f, randomRadian);
			ai.start(CStateMoveHermite.instance, entity.position + CVectorUtil.createVector2(64.0f, randomRadian), KEYFRAME);
		}

		/// <summary>ホーム位置への移動を開始します。</summary>
		/// <param name="entity">CThis Entity.</param>
		private void move2(CLaser entity)
		{
			CMoveAI ai = entity.aiMove;
			/* ロジック */
			ai.tangent1 = ai.tangent2;
			ai.tangent2 = CVectorUtil.createVector2(300.0f, randomRadian);
			ai.start(CStateMoveHermite.instance, entity.homePosition, KEYFRAME);
		}
		/// <summary>レーザーを発射します。</summary>
		/// <param name="entity">CThis Entity.</param>
		private void laser(CLaser entity)
		{
			Vector2 position = entity.position;
			Vector2 target = CPlayer.instance.position;
			// A vector of length 12 pointing from the player to the entity, or UnitY if they
			// coincide.
			Vector2 velocity = CVectorUtil.normalize(
				position - target,
				Vector2.UnitY,
				12.0f);
			// If the player is more than 8 units off to either side, the base vector is turned 90
			// degrees, with the sign set by which side.
			float dif = target.X - position.X;
			if(Math.Abs(dif) > 8.0f)
				velocity = Vector2.Transform(velocity, dif > 0.0f ? rotatePlus : rotateMinus);

			// i takes the values 1 then 0, so two lasers are made.
			int i = 2;
			while(--i >= 0)
			{
				CLaser laser = CLaserManager.player.create(
					bombBasic,
					CStateGraphics.redCard,
					entity.position, new Vector2(16.0f, 0.0f));
				laser.teeth = 12.0f;
				laser.scaleDelta = new Vector2(0.0f, 16.0f);
				laser.scaleThreshold = ushort.MaxValue;
				// The i factor gives the two lasers opposite velocities. Example: with the entity
				// at (0,0) and the player at (20,100), the away vector is about (-2.35,-11.77).
				// dif 20 > 8 rotates it +90 degrees to (11.77,-2.35), and target.Y - position.Y ≥
				// 0 keeps the sign at +1. The lasers leave along (11.77,-2.35) and (-11.77,2.35).
				laser.velocity = velocity * (target.Y - position.Y >= 0.0f ? 1.0f : -1.0f) * (i == 0 ? -1.0f : 1.0f);
			}
			CGizmoManager.instance.create(gizmo.CStateExplode.large, entity.position);
			CGame.se.play(EAudioIndex.lazer00.getAsset());
		}
	}
}
