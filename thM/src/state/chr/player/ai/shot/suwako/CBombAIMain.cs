/*
 * Starts the suwako player's bomb. The base bomb is constructed with 220 and 75 and shows the
 * suwako cut-in. After the base setup, it takes a direction from the player's movement biased
 * toward negative Y and turns it a quarter turn. It then lays out five mirrored pairs of lasers on
 * either side of the player along that perpendicular line. update plays a sound at counter 30 and
 * leaves the rest to the base class.
 */
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using brarozo.thM.state.chr.player.anime;
using brarozo.thM.state.chr.player.ai.move;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.se;
using Microsoft.Xna.Framework;
using System;
using Random = brarozo.nineball.util.math.RandomExtension;
using brarozo.nineball.util.math;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.player.ai.shot.suwako
{
	/// <summary>
	/// ボムAI：メイン
	/// </summary>
	internal sealed class CBombAIMain : CAIBombBase
	{
		#region プロパティ

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

		/// <summary>
		/// カットインステートを返します。
		/// </summary>
		protected override IState cutinState { get { return CStateCutIn.suwako; } }

		#endregion

		#region フィールド

		/// <summary>
		/// 90度回転オブジェ
		/// </summary>
		private readonly Quaternion rotateRectus = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);

		#endregion

		#region コンストラクタ

		/// <summary>
		/// CBombAIMainクラスの初期化を行います。
		/// </summary>
		private CBombAIMain() : base(220, 75) { }

		#endregion

		#region メソッド

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEntity entity, CPlayer privateMembers) {
			// The base setup runs before the direction is computed and the lasers are made.
			base.setup(entity, privateMembers);
			Vector2 position = privateMembers.position;
			// The player's velocity is normalised with -UnitY passed as the alternative, then 2 ×
			// UnitY is subtracted. Moving right, (1, 0) becomes (1, -2), which the next line
			// normalises to about (0.447, -0.894).
			Vector2 unit = CVectorUtil.normalize(privateMembers.velocity, -Vector2.UnitY) - Vector2.UnitY * 2.0f;
			unit.Normalize();
			// A quarter turn makes unit perpendicular to that biased direction, so the lasers
			// spread sideways across it.
			unit = Vector2.Transform(unit, rotateRectus);
			CGame.se.play(EAudioIndex.kira00.getAsset());
			// 左右2個 ×5層出現
			for (int count0 = 6; --count0 > 0; ) {
				// 左右交互に放つ。
				int upsideDown = 1;
				// count0 takes 5 down to 1, since the > 0 test stops before 0. Each pass makes one
				// laser on each side.
				for (int count1 = 2; --count1 >= 0; ) {
					CLaser laser = CLaserManager.player.create(CStateSuwako.instance,
						CStateGraphics.indigoBig, position, new Vector2(24.0f, 24.0f));
					// upsideDown flips the perpendicular, so each pair is mirrored through the
					// player.
					Vector2 unitTan = unit * upsideDown;
					laser.overAndKill = false;
					// tangent1 is the same perpendicular scaled to length 600.
					laser.aiMove.tangent1 = unitTan * 600.0f;
					// Home positions sit 160, 128, 96, 64 and 32 pixels from the player along the
					// perpendicular, on each side.
					laser.homePosition = position + unitTan * count0 * 32.0f;
					laser.teeth = 3.0f;
					upsideDown *= -1;
				}
			}
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime) {
			// This is an exact match, so power0 plays once, when the counter equals 30.
			if (entity.counter == 30) {
				CGame.se.play(EAudioIndex.power0.getAsset());
			}
			base.update(entity, privateMembers, gameTime);
		}

		#endregion
	}
}
