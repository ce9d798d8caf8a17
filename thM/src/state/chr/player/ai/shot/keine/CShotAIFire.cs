/*
 * Player shot pattern that fires a fan of shots every 15 frames after the base update runs. The
 * fan's width comes from the player's power level. The state disposes its entity after the volley
 * fired at counter 30 or later.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.core;
using brarozo.thM.entity.game.flyweight;
using brarozo.nineball.util.math;
using brarozo.thM.state.chr.shot;
using brarozo.thM.data;

namespace brarozo.thM.state.chr.player.ai.shot.keine
{
	/// <summary>
	/// 扇状に弾を射出する状態遷移です。
	/// </summary>
	internal sealed class CShotAIFire : CShotAIBasic
	{
		/// <summary>
		/// 肩打ちの砲門数リストを取得します。
		/// </summary>
		private static readonly int[] gunportList = new int[] { 0, 1, 2, 3, 4, 5 };
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CEntity, object> instance =
			new CShotAIFire();
		/// <summary>
		/// 射撃で使用するSEの資源名を取得します。
		/// </summary>
		private static readonly string seAssetName = EAudioIndex.shot01.getAsset();
		/// <summary>
		/// Used when only the centre shot fires: every shot moves at 25.
		/// </summary>
		private static readonly Func<int, int, float> speedFixed =
			(i, g) => { return 25.0f; };
		/// <summary>
		/// Speed falls linearly from 25 at the centre to 18 at the outermost port; for example, g =
		/// 4 and i = ±2 gives 21.5.
		/// </summary>
		private static readonly Func<int, int, float> speedVariable =
			(i, g) => { return CInterpolate.lerpClampLinear(25.0f, 18.0f, Math.Abs(i), g); };
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CShotAIFire()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			base.update(entity, privateMembers, gameTime);
			int t = entity.counter;
			if (t % 15 == 0)
			{
				// powerLevel is used directly as an index into the six-entry table, so levels 0 to
				// 5 map to 0 to 5 ports per side.
				int gunport = gunportList[(int)CPlayer.instance.powerLevel];
				Func<int, int, float> func = (gunport == 0 ? speedFixed : speedVariable);
				// Starts at the leftmost angle, and each shot turns the vector by +0.07 rad,
				// giving 2*gunport+1 shots symmetric about straight up; gunport 2 gives -0.14,
				// -0.07, 0, 0.07 and 0.14.
				Vector2 velocity = (-Vector2.UnitY).rotate(0.07f * -gunport);
				Quaternion angularVelocity = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.07f);
				for (int n = -gunport; n <= gunport; n++)
				{
					CShot shot = CShotManager.player.create(
						CStateShotDefault.player,
						CStateStatic.playerTest,
						CPlayer.instance.position);
					shot.velocity = velocity * func(n, gunport);
					shot.teeth = 0.8f;
					velocity = Vector2.Transform(velocity, angularVelocity);
				}
				CGame.se.play(seAssetName);
				// If the counter starts at zero, volleys fire at 0, 15 and 30, and the third one
				// disposes the entity.
				if (t >= 30) entity.Dispose();
			}
		}
	}
}
