/*
 * Fires the player's normal shot every 15 updates as a fan of bullets that widens with power
 * level. The fan turns toward a nearby enemy when that enemy lies steeply above the player. After
 * the volley at a counter of 30 or more, the entity disposes itself, so each entity is a short
 * burst of volleys.
 */
using brarozo.nineball.data.chr;
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using System;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using MathHelperEx = brarozo.nineball.util.math.MathHelperEx;
using Random = brarozo.nineball.util.math.RandomExtension;
using System.Linq;

namespace brarozo.thM.state.chr.player.ai.shot.momiji {
	/// <summary>
	/// ショットAI：通常
	/// </summary>
	internal sealed class CShotAIFire : CShotAIBasic {
		#region "fields and properties"

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CShotAIFire();

		/// <summary>
		/// 中央寄りから砲台数を返します。
		/// </summary>
		private static readonly int[] gunportList = { 0, 0, 1, 1, 2, 3 };

		/// <summary>
		/// ショットのSEアセット名。
		/// </summary>
		private static readonly string seAssetName = EAudioIndex.shot01.getAsset();

		/// <summary>
		/// 速度固定でショットの速度を求める変数子。
		/// </summary>
		private static readonly Func<int, int, float> speedFixed = (i, g) => { return 25.0f; };

		/// <summary>
		/// 速度可変でショットの速度を求める変数子。
		/// </summary>
		private static readonly Func<int, int, float> speedVariable = (i, g) =>
			{ return CInterpolate.lerpClampLinear(25.0f, 18.0f, Math.Abs(i), g); };

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CShotAIFire"/>クラスの初期化を行います。
		/// </summary>
		private CShotAIFire() { }

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
			base.update(entity, privateMembers, gameTime);
			if (entity.counter % 15 == 0) {
				// powerLevel indexes gunportList directly, so it must be 0 to 5. Levels 0 and 1
				// give 0, levels 2 and 3 give 1, level 4 gives 2 and level 5 gives 3.
				int gunport = gunportList[(int)CPlayer.instance.powerLevel];
				// The speed rule is picked from the table value before the reduction below, so a
				// table value of 1 still uses speedVariable.
				Func<int, int, float> speedFunc = (gunport == 0) ? speedFixed : speedVariable;
				// Here gunport drops by one, floored at 0. Table values 0, 1, 2 and 3 become 0, 0,
				// 1 and 2, giving 1, 1, 3 and 5 bullets.
				if (entity.counter % 15 == 0) { gunport = Math.Max(0, gunport - 1); }
				Vector2 unit = -Vector2.UnitY;
				Vector2 position = CPlayer.instance.position;
				var enemy = CEnemyManager.enemy.getNear(position, 64.0f);
				if (enemy != null) {
					var toEnemy = enemy.position - position;
					// The fan aims at the enemy only when the enemy is at negative Y and its Y
					// distance is more than twice its X distance, within about 26.6° of straight
					// up. Otherwise the fan stays along -UnitY.
					if (toEnemy.LengthSquared() > 0 && toEnemy.Y < 0.0f && -toEnemy.Y > Math.Abs(toEnemy.X) * 2.0f) {
						toEnemy.Normalize();
						unit = toEnemy;
					}
				}
				// The fan's start is turned by -0.02 × gunport, and the loop then steps 0.02
				// radians per bullet for 2 × gunport + 1 bullets.
				unit = unit.rotate(0.02f * -gunport);
				Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.02f);
				for (int count = -gunport; count <= gunport; count++) {
					var shot = CShotManager.player.create(CStateShotDefault.player, CStateStatic.playerTest, position);
					// speedFunc gets the signed offset and gunport. speedVariable uses the
					// absolute value, so bullets equally far from the middle share a speed between
					// 25 and 18. speedFixed always gives 25.
					shot.velocity = unit * speedFunc(count, gunport);
					unit = Vector2.Transform(unit, rotate);
				}
				CGame.se.play(seAssetName);
				// Disposal comes after firing, so the update that reaches a counter of 30 or more
				// still fires its volley.
				if (entity.counter >= 30) { entity.Dispose(); }
			}
		}

		#endregion // "methods"
	}
}
