/*
 * Emits cross-shaped bursts of curving shots in layers, each layer with its own speed, bullet
 * graphic and spin direction. The rhythm is five volleys, then a pause. The per-layer velocities
 * live in velocityList on the shared singleton: setup rebuilds them, and update turns each one a
 * little further per volley so the cross rotates between volleys. The difficulty decides how many
 * layers fire; the array is sized once, in the constructor, for lunatic.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai2
{
	/// <summary>
	/// 扇状波紋弾。
	/// </summary>
	internal sealed class GapCurve : CState<CVariableOwner, object>
	{
		/// <summary>幅。</summary>
		private const int WAY = 4;

		/// <summary>角度。</summary>
		private readonly Quaternion rotateWay;

		/// <summary>角度。</summary>
		private readonly Quaternion[] rotateGap;

		/// <summary>発射ベクトル。</summary>
		private readonly Vector2[] velocityList;

		/// <summary>弾種。</summary>
		private readonly IState[] stateGraphics = 
		{
			CStateStatic.whiteBig,
			CStateStatic.blackCard
		};

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private GapCurve()
		{
			// Even layers turn +0.2 rad per volley and odd layers −0.2 rad, so neighbouring layers
			// twist opposite ways.
			rotateGap = new Quaternion[] 
			{
				Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.2f),
				Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -0.2f)
			};
			// Four quarter turns bring a shot back to its start, matching WAY = 4.
			rotateWay = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);
			// Update indexes up to getDuplex(current difficulty) − 1, which stays in range only
			// while that difficulty casts no higher than lunatic.
			velocityList = new Vector2[getDuplex(EDifficulty.lunatic)];
		}

		/// <summary>
		/// 状態開始直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			// The array is rebuilt on every setup so turns left by an earlier run do not carry
			// over.
			Array.Clear(velocityList, 0, velocityList.Length);
			int i = velocityList.Length;
			while (--i >= 0)
			{
				// Layer i starts along +Y at speed 1.5 + 0.5i: for four layers, 1.5, 2.0, 2.5 and
				// 3.0.
				velocityList[i] = new Vector2(0.0f, 1.5f + (i * 0.5f));
			}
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
			// Volleys fire at counts 5, 10, 15, 20 and 25, skip 30 (30 / 5 = 6), fire from 35 to
			// 55, skip 60, and so on. Count 0 is skipped as well.
			if (counter % 5 == 0 && counter / 5 % 6 != 0)
			{
				CGame.se.play(EAudioIndex.tan00.getAsset());
				Vector2 pos = ((CEnemy)entity.owner).position;
				int i = getDuplex(CVolatileData.difficulty);
				while (--i >= 0)
				{
					// The turned velocity is written back, so after n volleys layer 0 has turned
					// 0.2n rad and layer 1 has turned −0.2n rad.
					Vector2 value = Vector2.Transform(velocityList[i], rotateGap[i & 0x01]);
					velocityList[i] = value;
					// value is turned before the first shot, so the four shots leave at +90°,
					// +180°, +270° and +360° from the layer's heading.
					int j = WAY;
					while (--j >= 0)
					{
						CShot shot = CShotManager.enemy.createDelayShot(CAICurveShot.instance,
							stateGraphics[i & 0x01], pos, 10);
						shot.velocity = value = Vector2.Transform(value, rotateWay);
						shot.values[0] = 0.1f;
					}
				}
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

		/// <summary>
		/// 二重化数を取得します。
		/// </summary>
		/// <param name="difficulty">難易度。</param>
		/// <returns>二重化数。</returns>
		private int getDuplex(EDifficulty difficulty)
		{
			// A difficulty casting to 0 gives 2 layers (8 shots per volley); one casting to 3
			// gives 5 layers (20 shots).
			return 2 + (int)difficulty;
		}

		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new GapCurve();
	}
}
