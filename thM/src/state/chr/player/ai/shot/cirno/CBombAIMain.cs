/*
 * Cirno's bomb: setup plays a sound and spawns ten player lasers at the player's position, fanned
 * evenly around a circle, each with its own direction and a random home distance. Update plays a
 * second sound at counter 30 and leaves everything else to the CAIBombBase logic.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;

namespace brarozo.thM.state.chr.player.ai.shot.cirno
{
	/// <summary>
	/// チルノボムの本体を描画するAI状態
	/// </summary>
	sealed class CBombAIMain : CAIBombBase
	{
		/// <summary>
		/// 発射される氷柱の本数
		/// </summary>
		const int GUNPORT = 10;
		/// <summary>
		/// 1回転の度数法による角度
		/// </summary>
		static readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
			36F / 180F * (float)System.Math.PI);
		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

		/// <summary>
		/// チルノボムの本体を描画するAI状態オブジェクトを生成します。
		/// </summary>
		private CBombAIMain() : base(300, 180) { }

		/// <summary>
		/// カットインによって呼び出される状態
		/// </summary>
		protected override IState cutinState
		{
			get { return brarozo.thM.state.chr.gizmo.cutin.CStateCutIn.cirno; }
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CEntity entity, CPlayer privateMembers)
		{
			base.setup(entity, privateMembers);
			Vector2 position = privateMembers.position;
			CGame.se.play(EAudioIndex.kira00.getAsset());
			Vector2 unit = Vector2.UnitX;
			System.Random random = CStaticRandom.random;
			// Counts down from GUNPORT, so the body runs ten times with cntr going from 9 to 0.
			for(int cntr = GUNPORT; --cntr >= 0;)
			{
				CLaser laser = CLaserManager.player.create(
					CStateCirno.instance, CStateGraphics.aquaRing, position,
					new Vector2(32F, 32F));
				laser.overAndKill = false;
				laser.aiMove.tangent1 = unit;
				// The home position lies along this laser's direction at a random distance drawn
				// with bounds 80 and 128, so the lasers do not all sit at the same radius.
				laser.homePosition = unit * random.Next(80F, 128F);
				laser.teeth = 1.2F;
				// Rotating by 36 degrees per laser spaces the ten directions at 0, 36, ..., 324
				// degrees, covering the full circle.
				unit = Vector2.Transform(unit, rotate);
			}
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">経過時間</param>
		public override void update(CEntity entity, CPlayer privateMembers,
			GameTime gameTime)
		{
			// The equality test fires only on the single frame where the counter is exactly 30.
			if(entity.counter == 30)
				CGame.se.play(EAudioIndex.power0.getAsset());
			base.update(entity, privateMembers, gameTime);
		}
	}
}
