/*
 * Runs a boss barrage that re-queues itself on teardown. The boss counter times the decay steps
 * and the repositioning. The state counter times a 480-frame firing cycle: white and black
 * reflecting ellipse spreads, then red ones aimed at the player.
 */
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Phase7 {
	/// <summary>
	///     博麗神社戦ボス。<br/>
	///     行動パターン: ⑦R-FORMATION 〜 黒い巻物W赤エリプスランダム放射
	/// </summary>
	internal sealed class HinodeBulletPatternState : CState<CVariableOwner, object> {
		/// <summary>
		///     反射弾の動作が変わるカウントです。
		/// </summary>
		private const int LIMIT = 120;

		/// <summary>
		///     銃口位置計算のために使用する、ステートの定義です。
		/// </summary>
		private readonly List<GunPortBulletEvent> bulletGroup = GunPortDefinition.
			BULLET["hinode_07s"];
		/// <summary>
		///     <see cref="HinodeBulletPatternState"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new HinodeBulletPatternState();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private HinodeBulletPatternState() {}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy boss = (CEnemy)entity.owner;
			entity.resetCounter();
			boss.resetCounter();
			boss.decay = 3f * CStateHinode.DACAY_RATE;
		}

		/// <summary>
		///     ステートの実行内容を更新します。このメソッドは通常、毎フレーム実行します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="gameTime">サイクルタイム情報。</param>
		public override void update(CVariableOwner entity, object privateMembers,
			GameTime gameTime) {
			int counter = entity.counter;
			CEnemy boss = (CEnemy)entity.owner;
			// 銃口から弾が出ているように見える表現用
			boss.occurGunPortBulletEvent(bulletGroup);
			// The switch matches exact counter values, so each decay step fires once per run.
			// Decay rises from the 3× rate set in setup to 4×, 6×, 8× and 10×.
			switch (boss.counter) {
				case 240:
					boss.decay = 4f * CStateHinode.DACAY_RATE;
					break;
				case 480:
					boss.decay = 6f * CStateHinode.DACAY_RATE;
					break;
				case 1500:
					boss.decay = 8f * CStateHinode.DACAY_RATE;
					break;
				case 1800:
					boss.decay = 10f * CStateHinode.DACAY_RATE;
					break;
			}
			// 本番弾幕生成
			int loopCounter = counter % 480;
			// The spread phase covers cycle frames 0–319, but the modulo 180 uses the absolute
			// counter. As a result, the timing drifts between cycles. In cycle 0, white fires at 0
			// and 180 and black at 90 and 270. In cycle 1 (counters 480–799), white fires at
			// frames 60 and 240 and black at 150.
			if (loopCounter < 320) {
				if (counter % 180 == 0) {
					CPatternShot._roundWideShot02(boss.position,
						new Vector2(0f, 1f), 2f, 0f,
						4f, 0.3926991f, 8, 7, 4,
						// 反射弾
						CAIReflectShot.instance, //
						CStateStatic.whiteEllipse);
					CGame.se.play(//
					EAudioIndexExtension.getAsset(EAudioIndex.tan01));
				}
				else if (counter % 180 == 90) {
					CPatternShot._roundWideShot02(boss.position,
						new Vector2(1f, 0f), 2f, 0f,
						4f, 0.31415927f, 9, 8, 4,
						// 反射弾
						CAIReflectShot.instance, //
						CStateStatic.blackEllipse);
					CGame.se.play(//
					EAudioIndexExtension.getAsset(EAudioIndex.tan01));
				}
			}
			else if (360 < loopCounter && loopCounter < 450 &&
				counter % 3 == 0) {
				Vector2 angle = CPlayer.instance.position - boss.position;
				angle.Normalize();
				CPatternShot._roundWideShot02(boss.position, angle,
					2f, 0f, 4f, 0.3926991f, 1, 7, 4,
					// 反射弾
					CAIReflectShot.instance, //
					CStateStatic.redEllipse);
				CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.tan00));
			}
			// 移動
			if (boss.counter % 180 == 179) {
				const float MOVE_RANGE_X = 60f;
				const float MOVE_RANGE_Y = 30f;
				float x = boss.homePosition.X - MOVE_RANGE_X +
					(MOVE_RANGE_X * 2f * CStaticRandom.random.nextFloat());
				float y = boss.homePosition.Y - MOVE_RANGE_Y +
					(MOVE_RANGE_Y * 2f * CStaticRandom.random.nextFloat());
				boss.moveSlowdown(new Vector2(x, y), 60);
			}
		}

		/// <summary>
		///     ステートの描画内容を更新します。このメソッドは、 <see cref="update"/>
		///     メソッドの処理が完了したときにのみ呼び出されます。 スキップされた場合は、実行されません。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="gameTime">サイクルタイム情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers,
			GameTime gameTime) {}

		/// <summary>
		///     ステートを破棄します。遷移先のステートが無い場合は、稼働中の本クラスを強制破棄します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="nextState">
		///     遷移先のステートのインスタンス。遷移先ステートが無い(エンティティを破棄する)場合は、
		///     <see langword="null"/>を指定してください。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			CEnemy boss = (CEnemy)entity.owner;
			// The pattern runs again after delayChangeState 60. When it re-enters, setup resets
			// both counters and decay, and patternCount rises by one per run.
			entity.nextState = this;
			entity.delayChangeState = 60;
			boss.patternCount++;
		}
	}
}
