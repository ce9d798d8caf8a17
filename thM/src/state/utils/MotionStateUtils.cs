/*
 * Moves enemies and shots through a chain of motion segments timed by the entity's frame counter.
 * The update methods find the segment or segments whose frame range holds the counter. The apply
 * methods set the starting velocity on a segment's first frame, then scale it by the acceleration,
 * turn it by angleGap and call the segment's delegate each frame.
 */
using System.Collections.Generic;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.utils {

	/// <summary>
	///   敵／弾用の動作ステート関係のユーティリティ実装です。
	/// </summary>
	internal class MotionStateUtils {

		// メソッド -----

		/// <summary>
		///   指定した敵エンティティとモーションデータで敵の挙動を制御します。
		/// </summary>
		/// <param name="entity">敵エンティティです。</param>
		/// <param name="motionGroup">モーションデータのリストです。</param>
		public static void updateEnemyMotion(CVariableOwner entity,
		List<EnemyMotionData> motionGroup) {
			int counter = entity.counter;
			// The list needs at least one segment; an empty list makes this index throw
			// ArgumentOutOfRangeException.
			EnemyMotionData currentMotion = motionGroup[0];
			if (counter <= currentMotion.frame) {
				setEnemyMotion(entity, currentMotion, counter == 0);
			}
			int period = currentMotion.frame;
			// Ranges include both ends, so a boundary frame runs both segments. With frames 30 and
			// 20, counters 0 to 30 run the first segment, 30 to 50 run the second (starting at
			// 30), and counter 30 runs both.
			for (int cnt = motionGroup.Count, i = 1; i < cnt; i++) {
				EnemyMotionData motion = motionGroup[i];
				if (period <= counter && counter <= period + motion.frame) {
					setEnemyMotion(entity, motion, counter == period);
				} else if (counter < period) {
					// Later segments start even further on, so none of them can match.
					break;
				}
				period += motion.frame;
			}
		}

		/// <summary>
		///   敵の挙動を制御します。
		/// </summary>
		/// <param name="entity">敵エンティティです。</param>
		/// <param name="motion">モーションデータです。</param>
		/// <param name="isInit">対象となるモーションを初めて実行するならば<c>true</c>、それ以外ならば<c>false</c>を指定します。</param>
		private static void setEnemyMotion(CVariableOwner entity,
		EnemyMotionData motion, bool isInit) {
			// 座標はフレーム操作を行わない。
			// フレーム操作必要な場合は移動方向移動を行うデリゲートで行う。
			CEnemy owner = (CEnemy)entity.owner;
			if (isInit) {
				// The starting velocity is set only on a segment's first frame, and only when it
				// is not NONE_VELOCITY. The decay is always replaced.
				if (motion.velocity != MotionDefinition.NONE_VELOCITY) {
					owner.velocity = motion.velocity;
				}
				owner.decay = motion.decay;
			}
			// Applied every frame; for example, an acceleration of 1.1 gives 1.21 times the speed
			// after two frames.
			owner.velocity *= motion.acceleration;
			float angleGap = motion.angleGap;
			// An exactly zero gap skips the rotation. Any other gap turns the velocity about the Z
			// axis by angleGap radians each frame.
			if (angleGap < 0f || angleGap > 0f) {
				owner.velocity = Vector2.Transform(owner.velocity,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angleGap));
			}

			// ひどい構造だけど一応デリゲートを呼ぶ。
			motion.method(entity, motion);
		}

		/// <summary>
		///   指定した弾エンティティとモーションデータで弾の挙動を制御します。
		/// </summary>
		/// <param name="entity">弾エンティティです。</param>
		/// <param name="motionGroup">モーションデータのリストです。</param>
		public static void updateShotMotion(CShot entity, List<ShotMotionData> motionGroup) {
			// Same segment walk as the enemy version, with the same inclusive bounds, boundary
			// overlap and early exit.
			int counter = entity.counter;
			ShotMotionData currentMotion = motionGroup[0];
			if (counter <= currentMotion.frame) {
				setShotMotion(entity, currentMotion, counter == 0);
			}
			int period = currentMotion.frame;
			for (int cnt = motionGroup.Count, i = 1; i < cnt; i++) {
				ShotMotionData motion = motionGroup[i];
				if (period <= counter && counter <= period + motion.frame) {
					setShotMotion(entity, motion, counter == period);
				} else if (counter < period) {
					break;
				}
				period += motion.frame;
			}
		}

		/// <summary>
		///   弾の挙動を制御します。
		/// </summary>
		/// <param name="entity">弾エンティティです。</param>
		/// <param name="motion">モーションデータです。</param>
		/// <param name="isInit">対象となるモーションを初めて実行するならば<c>true</c>、それ以外ならば<c>false</c>を指定します。</param>
		private static void setShotMotion(CShot entity,
		ShotMotionData motion, bool isInit) {
			// 座標はフレーム操作は行わない。
			// フレーム操作必要な場合は移動方向移動を行うデリゲートで行う。
			CShot owner = entity;
			// Unlike enemies, shots have no decay to set, so only the velocity changes on the
			// first frame.
			if (isInit && motion.velocity != MotionDefinition.NONE_VELOCITY) {
				owner.velocity = motion.velocity;
			}
			owner.velocity *= motion.acceleration;
			float angleGap = motion.angleGap;
			if (angleGap < 0f || angleGap > 0f) {
				owner.velocity = Vector2.Transform(owner.velocity,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angleGap));
			}

			// ひどい構造だけど一応デリゲートを呼ぶ。
			motion.method(owner, motion);
		}
	}
}
