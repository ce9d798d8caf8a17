/*
 * Starts a bomb by spawning a ring of player lasers around the player's position in setup, each
 * with its own outward heading and a random reach. Per-frame handling is left to CAIBombBase, with
 * one extra sound cue added at counter 30. The ring is built by rotating a single unit vector, so
 * the k-th laser created points k times 30 degrees from the positive X axis.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.mokou
{
	/// <summary>
	/// ボム本体の発射状態を表すステートです。
	/// </summary>
	internal sealed class CBombAIMain : CAIBombBase
	{
		/// <summary>
		/// 回転量を示します。
		/// </summary>
		private static readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(
			Vector3.UnitZ, MathHelper.Pi / 6.0f);

		/// <summary>
		/// Twelve lasers times the 30-degree step of rotate gives exactly one full turn, so
		/// changing one value without the other leaves a gap or an overlap in the ring.
		/// </summary>
		private const int GUNPORT = 12;

		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

		private CBombAIMain() : base(390, 270) { }

		/// <summary>
		/// カットインに使用する、 <see cref="IState"/> を設定・取得します。
		/// </summary>
		protected override IState cutinState
		{
			get { return CStateCutIn.mokou; }
		}

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CEntity entity, CPlayer privateMembers)
		{
			base.setup(entity, privateMembers);
			Vector2 pos = privateMembers.position;
			CGame.se.play(EAudioIndex.kira00.getAsset());
			Vector2 unit = Vector2.UnitX;
			var rand = CStaticRandom.random;
			for (int i = GUNPORT; --i >= 0; )
			{
				CLaser laser = CLaserManager.player.create(
					CStateMokouKeine.mokou, CStateGraphics.aquaRing, pos, new Vector2(32, 32));
				laser.overAndKill = false;
				laser.aiMove.tangent1 = unit;
				// homePosition is an offset along the laser's heading, 80 to 128 units long; unit
				// is not rotated until the next line, so tangent1 and homePosition share one
				// direction.
				laser.homePosition = unit * rand.Next(80f, 128f);
				unit = Vector2.Transform(unit, rotate);
			}
		}

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime)
		{
			// The extra sound plays before base.update, on the frame where the counter reads 30.
			if (entity.counter == 30) CGame.se.play(EAudioIndex.power0.getAsset());
			base.update(entity, privateMembers, gameTime);
		}
	}
}
