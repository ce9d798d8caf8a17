/*
 * Handles the player's slow-movement mode. setup flashes, swaps to the slow texture, fades the
 * seal in from 0.01 and switches the shot AI to the player's slow shot. update raises the seal
 * alpha toward 0.8. It returns to CAIFast once the slow input's pressZ is false, but only while no
 * bomb state is running. getSpeed gives the base class the player's baseSpeedSlow.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.player.anime;
using brarozo.thM.state.chr.player.contradiction;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using System.Linq;
using brarozo.nineball.data.chr;

namespace brarozo.thM.state.chr.player.ai.move {
	/// <summary>
	/// 移動AI(低速)。
	/// </summary>
	internal sealed class CAISlow : CAIMoveBase {
		#region "fields and properties"

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CAISlow();

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAISlow"/>クラスの初期化を行います。
		/// </summary>
		private CAISlow() { }
		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEntity entity, CPlayer privateMembers) {
			// The reduce flash is created at the player's current position.
			CGizmoManager.instance.create(CStatePlayerFlash.reduce, privateMembers.position);
			privateMembers.animationSprite.texture = privateMembers.textureSlow;
			// The seal starts nearly transparent so update can fade it in.
			privateMembers.sealAlpha = 0.01f;
			privateMembers.aiSealViewer.nextState = CAISealViewer.instance;
			privateMembers.aiShot.nextState = privateMembers.slowShotState;
			// The base setup runs after all these assignments.
			base.setup(entity, privateMembers);
		}
		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime) {
			// About 0.05 is added per update, capped at 0.8. Starting from 0.01, the alpha reaches
			// 0.76 after 15 updates and hits the cap on the 16th.
			privateMembers.sealAlpha = MathHelper.Min(
				privateMembers.sealAlpha + 0.049999997f, 0.8f);
			// Both tests must hold. If pressZ is false while aiBomb is still running a state, the
			// switch back waits until aiBomb returns to CState.empty.
			if (!inputData[(int)EInput.slow].pressZ && privateMembers.aiBomb.currentState == CState.empty) {
				entity.nextState = CAIFast.instance;
			}
			// The base update still runs on the update that requests CAIFast.
			base.update(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// スピードを返します。
		/// </summary>
		/// <param name="player">プレイヤーエンティティ</param>
		/// <returns>スピード</returns>
		protected override float getSpeed(CPlayer player) {
			// This is where slow mode differs from fast mode in speed: it returns baseSpeedSlow.
			return player.baseSpeedSlow;
		}

		#endregion // "methods"
	}
}
