/*
 * Fires volleys of ring shots aimed at the player for the first 27 counts, then hands over to its
 * twin, so the two singleton instances alternate. The instances differ only in bullet graphics and
 * in a fixed rotation of the aim: the aqua one is turned half a ring step from the purple one.
 * Setup stores the rotated aim in the boss's values[0] and values[1], and update reads it back for
 * every shot. The aim therefore stays fixed for a whole volley even as the player moves.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.CardRing
{
	/// <summary>
	/// 中距離２カード。
	/// </summary>
	internal sealed class CardRing2 : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object>
			PurpleCardPattern = new CardRing2(
				CStateStatic.purpleCard,
				Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0)),
			AquaCardPattern = new CardRing2(
				CStateStatic.aquaCard,
				Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / way * 0.5f));

		/// <summary>回転。</summary>
		private readonly Quaternion rotate;

		/// <summary>
		/// 弾種。
		/// </summary>
		private readonly IState stateGraphics;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CardRing2(IState stateGraphics, Quaternion rotate)
		{
			this.stateGraphics = stateGraphics;
			this.rotate = rotate;
		}

		/// <summary>
		/// 弾の数。
		/// </summary>
		private static int way
		{
			get
			{
				// This is read only by the static initialiser for AquaCardPattern's offset, so
				// that offset follows the difficulty at class initialisation. For example, a
				// difficulty casting to 1 gives 10 and a half step of π / 10.
				return (int)CVolatileData.difficulty * 3 + 7;
			}
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// The reset makes update count from 0 for each volley, including right after the
			// switch to the twin.
			entity.resetCounter();
			CEnemy me = (CEnemy)entity.owner;
			// Vector2.UnitY is passed as the second argument alongside the boss-to-player
			// difference.
			Vector2 vector = CVectorUtil.normalize(CPlayer.instance.position - me.position, Vector2.UnitY);
			vector = Vector2.Transform(vector, rotate);
			// These two slots carry the aim to update. Anything else writing them while this state
			// runs would change the volley's direction.
			me.values[0] = vector.X;
			me.values[1] = vector.Y;
			CGame.se.play(EAudioIndex.tan00.getAsset());
		}

		/// <summary>
		/// 毎フレーム呼び出されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(
			CVariableOwner entity,
			object privateMembers,
			GameTime gameTime)
		{
			int counter = entity.counter;
			// Counts 0 to 26 fire, making 27 calls of _roundShot02, each with the count argument
			// difficulty × 5 + 5 (for example 15 when difficulty casts to 2).
			if (counter < 27)
			{
				CEnemy me = (CEnemy)entity.owner;
				Vector2 velocity = new Vector2(me.values[0], me.values[1]);
				CPatternShot._roundShot02(
					me.position,
					velocity,
					4.0f,
					-0.01f,
					13.69f,
					(int)CVolatileData.difficulty * 5 + 5,
					5,
					CAIReflectShot.instance,
					stateGraphics);
			}
			else if (counter >= 50)
			{
				// Nothing fires between 27 and 49. From 50 on, the twin is assigned on every
				// update until the state actually changes.
				entity.nextState = this == PurpleCardPattern ? AquaCardPattern : PurpleCardPattern;
			}
		}

		/// <summary>
		/// 毎フレーム呼び出されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw(
			CVariableOwner entity,
			object privateMembers,
			GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態終了直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="nextState">状態終了後に遷移する状態。</param>
		public override void teardown(
			CVariableOwner entity,
			object privateMembers,
			IState nextState)
		{
		}
	}
}
