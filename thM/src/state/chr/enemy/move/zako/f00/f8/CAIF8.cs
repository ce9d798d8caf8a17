/*
 * Drives a small enemy that flies in from one side and then hands its attack to its single AI slot
 * after KEYFRAME updates. The three static instances differ only in horizontal launch speed: 8, 10
 * or 12. setup sets life, launches the enemy toward the frame's centre line and creates two shadow
 * companions linked to it. update slows the sideways motion and pulls the path toward negative Y
 * on every update. teardown drops a point item only if the enemy was destroyed.
 */
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern8.ai;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f8 {
	/// <summary>
	/// ステートクラス：zako8
	/// </summary>
	internal sealed class CAIF8 : CStateBase {
		#region "fields and properties"

		/// <summary>
		/// 合体する経過時間。
		/// </summary>
		public const int KEYFRAME = 60;
		/// <summary>
		/// 使用する橙赤団子擬似ステートインスタンス。
		/// </summary>
		public static readonly IState<CEnemy, object> SlowVariant = new CAIF8(8.0f);
		/// <summary>
		/// 使用する橙赤団子擬似ステートインスタンス。
		/// </summary>
		public static readonly IState<CEnemy, object> MediumVariant = new CAIF8(10.0f);
		/// <summary>
		/// 使用する橙赤団子擬似ステートインスタンス。
		/// </summary>
		public static readonly IState<CEnemy, object> FastVariant = new CAIF8(12.0f);
		/// <summary>
		/// X方向の速度
		/// </summary>
		private readonly float vx;

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAIF8"/>クラスの初期化を行います。
		/// </summary>
		/// <param name="vx">X方向の速度</param>
		private CAIF8(float vx) { this.vx = vx; }

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CEnemy entity, object privateMembers) {
			entity.maxLife = 960;
			// The AI list is cut to one slot, which update relies on when it indexes aiList[0].
			entity.aiList.Count = 1;
			Vector2 position = entity.position;
			// The X sign aims toward the centre: with vx 10, an enemy left of centre starts at
			// (10, 2) and one right of it at (-10, 2). An enemy exactly at the centre counts as
			// right.
			entity.velocity = new Vector2(
				vx * (position.X < CFrame.instance.centerV2.X ? 1.0f : -1.0f), 2.0f);
			// count takes 1 then 0, so the right shadow is created first and then the left one,
			// both at the enemy's position.
			for (int count = 2; --count >= 0; ) {
				var shadow = (CShadow)CEnemyManager.shadow.create(
					(count == 0) ? CAIShadow.left : CAIShadow.right, CStateStatic.shadowBall, position);
				shadow.overAndKill = false;
				shadow.hitAreaB = -1.0f;
				// parent ties each shadow to this enemy. The shadow is also given 65535 life and a
				// linkDamageDecay of 0.7.
				shadow.parent = entity;
				shadow.life = 65535;
				shadow.linkDamageDecay = 0.7f;
			}
			// The shadow sound plays once per setup, not once per shadow.
			CGame.se.play(EAudioIndex.shadow.getAsset());
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime) {
			int counter = entity.counter;
			// At counter 60 the only AI slot is switched once to DifficultyAquaShotState. The cast
			// to CEntity is needed to reach nextState.
			if (counter == KEYFRAME) {
				((CEntity)entity.aiList[0]).nextState = DifficultyAquaShotState.instance;
			}
			Vector2 velocity = entity.velocity;
			// Each update X keeps 97% and Y loses 0.02. From (10, 2), after 100 updates X is about
			// 10 × 0.97^100 ≈ 0.48 and Y is 0, after which Y turns negative.
			velocity.X *= 0.97f;
			velocity.Y -= 0.02f;
			entity.velocity = velocity;
			// The velocity is written back before base.update, so the base update sees this
			// frame's damped value.
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState) {
			// The point item is created only when life is 0 or below, so leaving the state for any
			// other reason drops nothing.
			if (entity.life <= 0) {
				Vector2 position = entity.position;
				CItemManager.instance.create(position, EItem.point);
			}
			base.teardown(entity, privateMembers, nextState);
		}

		#endregion // "methods"
	}
}
