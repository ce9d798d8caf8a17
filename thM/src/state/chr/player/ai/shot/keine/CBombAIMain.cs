/*
 * Starts the keine player's bomb. The base bomb is constructed with 390 and 270 and shows the
 * keine cut-in. After the base setup, this class spawns GUNPORT lasers from the player's position,
 * arranged in a ring. Each laser gets its spoke as tangent1 and a home offset of random length
 * along that spoke. update adds a sound at counter 30 and otherwise leaves the bomb to the base
 * class.
 */
using brarozo.nineball.data.chr;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using brarozo.thM.state.chr.player.ai.move;
using brarozo.thM.state.se;
using Microsoft.Xna.Framework;
using System;
using brarozo.nineball.util.math;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.player.ai.shot.keine {
	/// <summary>
	/// ボムAI：メイン
	/// </summary>
	internal sealed class CBombAIMain : CAIBombBase {
		#region "fields and properties"

		/// <summary>
		/// 砲台数。
		/// </summary>
		private const int GUNPORT = 10;

		/// <summary>
		/// 36度回転オブジェ。
		/// </summary>
		private static readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / GUNPORT);

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

		/// <summary>
		/// カットインステートを返します。
		/// </summary>
		protected override IState cutinState { get { return CStateCutIn.keine; } }

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CBombAIMain"/>クラスの初期化を行います。
		/// </summary>
		private CBombAIMain() : base(390, 270) { }

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEntity entity, CPlayer privateMembers) {
			// The base setup runs first, then the lasers are created.
			base.setup(entity, privateMembers);
			Vector2 position = privateMembers.position;
			CGame.se.play(EAudioIndex.kira00.getAsset());
			Vector2 unit = Vector2.UnitX;
			// Every laser draws its home length from the shared CStaticRandom generator.
			Random random = CStaticRandom.random;
			// GUNPORT is 10, and unit turns 36° after each laser starting from UnitX, so the ten
			// spokes are evenly spaced.
			for (int count = GUNPORT; --count >= 0; ) {
				CLaser laser = CLaserManager.player.create(CStateMokouKeine.keine,
					CStateGraphics.aquaRing, position, new Vector2(32.0f, 32.0f));
				// overAndKill is turned off for every laser in the ring.
				laser.overAndKill = false;
				laser.aiMove.tangent1 = unit;
				// homePosition is the spoke direction scaled by random.Next(80, 128), with the
				// player's position not added.
				laser.homePosition = unit * random.Next(80.0f, 128.0f);
				unit = Vector2.Transform(unit, rotate);
			}
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime) {
			// This is an exact match, so power0 plays once, on the update where the counter equals
			// 30.
			if (entity.counter == 30) {
				CGame.se.play(EAudioIndex.power0.getAsset());
			}
			base.update(entity, privateMembers, gameTime);
		}

		#endregion // "methods"
	}
}
