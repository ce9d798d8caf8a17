/*
 * Base player shot task. Every 5 counts it fires a fan of 2n + 1 shots from the player, where n
 * comes from the power level, and plays a shot sound. It disposes itself once the counter reaches
 * 30 on a firing count. The fan is built by rotating one direction vector step by step, and shots
 * at the same distance from the centre get the same speed.
 */
using System;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot;
using brarozo.nineball;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
namespace brarozo.thM.state.chr.player.ai.shot
{
	/// <summary>弾攻撃AI基本状態です。</summary>
	abstract class CShotAIBasic : CState<CEntity, object>
	{
		/// <summary>ゲージ条件毎の銃門本数。</summary>
		static readonly int[] gunportList =
		{
			0, 1, 1, 2, 2, 3
		};

		/// <summary>SEを参照します。</summary>
		static readonly string seAssetName =
			EAudioIndex.shot01.getAsset();

		/// <summary>弾速が固定の時の値を返します。</summary>
		static readonly Func<int, int, float> speedFixed = (i, g) => 25;

		/// <summary>弾速が可変の時の値を返します。</summary>
		static readonly Func<int, int, float> speedVariable =
			(i, g) => CInterpolate.lerpClampLinear(25f, 18f, Math.Abs(i), g);

		/// <summary>初期化。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			entity.resetCounter();
		}

		/// <summary>更新。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CEntity entity,
			object privateMembers, GameTime gameTime)
		{
			if (entity.counter % 5 == 0)
			{
				// powerLevel indexes gunportList directly, so it must be 0 to 5. Level 0 gives n =
				// 0 (one shot), and level 5 gives n = 3 (seven shots).
				int gunport = gunportList[
					(int)CPlayer.instance.powerLevel];
				// With n = 0 the single shot uses the fixed speed 25. Otherwise the speed comes
				// from lerpClampLinear between 25 and 18 using |i| and n, so each mirrored pair
				// matches.
				var speeder = gunport == 0 ?
					speedFixed : speedVariable;
				// The direction starts rotated by -0.03n from straight up, and each shot then
				// advances it by 0.03 through the quaternion. For n = 2 that gives offsets of
				// -0.06, -0.03, 0, 0.03 and 0.06.
				float angle = 0.03f * -gunport;
				var v2 = CVectorUtil.rotate(-Vector2.UnitY, angle);
				var quaternion = Quaternion.CreateFromAxisAngle(
					Vector3.UnitZ, 0.03f);
				for (int i = -gunport; i <= gunport; ++i)
				{
					var shot = CShotManager.player.create(
						CStateShotDefault.player, CStateStatic.playerTest,
						CPlayer.instance.position);
					shot.velocity = v2 * speeder(i, gunport);
					v2 = Vector2.Transform(v2, quaternion);
				}
				CGame.se.play(seAssetName);
				// This check sits inside the every-5 branch, so it fires only on a firing count of
				// 30 or more, after that count's volley has gone out.
				if (entity.counter >= 30) { entity.Dispose(); }
			}
		}

		/// <summary>描画。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(CEntity entity,
			object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>終了。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(CEntity entity,
			object privateMembers, IState nextState)
		{
		}
	}
}
