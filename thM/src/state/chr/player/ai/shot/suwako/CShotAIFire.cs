/*
 * Fires a player volley each time the entity's counter is a multiple of 15. Each volley is a fan
 * of 2*gun+1 shots, with its width taken from the player's power level. The entity disposes itself
 * after the volley fired at counter 30 or later.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.suwako
{
	/// <summary>
	/// ショットを発射する状態を表すステートです。
	/// </summary>
	internal sealed class CShotAIFire : CShotAIBasic
	{
		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CShotAIFire();

		private static readonly Func<int, int, float> speedFixed = (i, g) =>
			25.0f;

		/// <summary>
		/// Side shots are slower than the centre: the speed is interpolated from 25 toward 18 as
		/// |i| approaches g.
		/// </summary>
		private static readonly Func<int, int, float> speedVariable = (i, g) =>
			CInterpolate.lerpClampLinear(25.0f, 18.0f, (float)Math.Abs(i), (float)g);

		/// <summary>
		/// Indexed by powerLevel cast to int, so it covers levels 0 to 5; levels 3 and 4 both give
		/// gun 3, which is 7 shots.
		/// </summary>
		private readonly int[] gunportList = new int[] { 0, 1, 2, 3, 3, 4 };

		private readonly string seAssetName = EAudioIndex.shot01.getAsset();

		private CShotAIFire() : base() { }

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			base.update(entity, privateMembers, gameTime);
			int c = entity.counter;
			if (c % 15 == 0)
			{
				int gun = gunportList[(int)CPlayer.instance.powerLevel];
				// A lone centre shot uses the fixed speed, so the interpolation is never called
				// with a zero range.
				Func<int, int, float> speedF = gun == 0 ? speedFixed : speedVariable;
				Vector2 vctPos = CPlayer.instance.position;
				// Starting at -0.01*gun radians from -UnitY and turning 0.01 rad per shot spreads
				// the fan evenly on both sides: with gun 4, nine shots span -0.04 to +0.04 rad.
				Vector2 vctCur = (-Vector2.UnitY).rotate(0.01f * -gun);
				Quaternion quat = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.01f);
				for (int i = -gun; i <= gun; ++i)
				{
					CShot s = CShotManager.player.create(
						CStateShotDefault.player, CStateStatic.playerTest, vctPos);
					s.velocity = vctCur * (speedF(i, gun));
					vctCur = Vector2.Transform(vctCur, quat);
				}
				CGame.se.play(seAssetName);
				if (c >= 30) entity.Dispose();
			}
		}
	}
}
