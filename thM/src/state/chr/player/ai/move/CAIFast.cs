using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.move {
	/// <summary>
	/// 移動AI(高速)。
	/// </summary>
	internal sealed class CAIFast : CAIMoveBase {
		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, CPlayer> instance = new CAIFast();

		/// <summary>
		/// <see cref="CAIFast"/>クラスの初期化を行います。
		/// </summary>
		private CAIFast() { }
		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEntity entity, CPlayer privateMembers) {
			// Entering fast mode swaps the sprite to the fast texture and queues this character's
			// fast shot state.
			privateMembers.animationSprite.texture = privateMembers.textureFast;
			privateMembers.aiShot.nextState = privateMembers.fastShotState;
			base.setup(entity, privateMembers);
		}
		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime) {
			// Slow mode is entered only while no bomb is active; while a bomb runs, holding the
			// slow button leaves the player in fast mode.
			if (inputData[(int)EInput.slow].pressZ && privateMembers.aiBomb.currentState == CState.empty) {
				entity.nextState = CAISlow.instance;
			}
			// This runs after the switch request, so this frame's movement still uses the fast
			// speed.
			base.update(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// スピードを返します。
		/// </summary>
		/// <param name="player">プレイヤーエンティティ</param>
		/// <returns>スピード</returns>
		protected override float getSpeed(CPlayer player) {
			return player.baseSpeedFast;
		}
	}
}
