/*
 * Runs a boss volley through four shared instances that differ only in turn direction, card
 * graphics and identity. Setup stores a random starting direction on the boss. Each update turns
 * that direction and fires through CPatternShot._roundShot02 while the counter is low. At a fixed
 * frame the state chains First Right, First Left and Second instances before handing off to
 * RotatingShotState.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Phase9 {
	/// <summary>
	///     4面ボス:鍵山雛<br/>
	///     行動パターン: 弾幕1
	/// </summary>
	internal sealed class GenyaRotatingCardState : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="GenyaRotatingCardState"/>のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> RotateRightFirst = new GenyaRotatingCardState(1),
			RotateLeftFirst = new GenyaRotatingCardState(-1), RotateRightSecond = new GenyaRotatingCardState(1), RotateLeftSecond = new GenyaRotatingCardState(-1);
		/// <summary>
		///     球攻撃を回転させるクォータニオンです。
		/// </summary>
		private readonly Quaternion rotate;
		/// <summary>
		///     球の描画に使用するWSA定義のステートです。
		/// </summary>
		private readonly IState stateGraphics;

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		/// <param name="dir">回転方向を表すintです。</param>
		private GenyaRotatingCardState(int dir) {
			// A dir of 1 turns the direction by +0.02 radians about Z per volley and -1 by -0.02.
			// The quaternion is built once and is shared by every boss using this instance.
			rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.02f * dir);
			stateGraphics = dir > 0 ? CStateStatic.purpleReverseCard :
				CStateStatic.greenReverseCard;
		}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
			Vector2 stored = CVectorUtil.createVector2(1f,
				MathHelper.TwoPi * CStaticRandom.random.nextFloat());
			CEnemy owner = (CEnemy)entity.owner;
			// The direction's X and Y are kept in the boss's values[0] and values[1] between
			// updates, because this instance is shared. Each setup reseeds them with a fresh
			// random angle.
			owner.values[0] = stored.X;
			owner.values[1] = stored.Y;
			CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.tan01));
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
			int difficulty = (ushort)CVolatileData.difficulty;
			// Volleys fire on counters 0 through 4 + difficulty. With a difficulty value of 2,
			// that is 7 volleys, on counters 0 to 6.
			if (counter < 5 + difficulty) {
				CEnemy boss = (CEnemy)entity.owner;
				// main
				Vector2 position = boss.position;
				Vector2 speed = new Vector2(boss.values[0], boss.values[1]);
				speed = Vector2.Transform(speed, rotate);
				boss.values[0] = speed.X;
				boss.values[1] = speed.Y;
				// Later volleys get smaller arguments. At counter 0 they are 5.5 and 16, and at
				// counter 6 they are 3.7 and 10. The count 16 + 3·difficulty is 22 for a
				// difficulty value of 2.
				CPatternShot._roundShot02(position, speed,
					5.5f - 0.3f * counter,
					-0.03f, 16f - counter, 16 + (difficulty * 3), 5, stateGraphics);
			}
			if (counter == 15 - difficulty) {
				// The two First states hand over to each other, and previousState shows a second
				// visit. A typical run is RotateRightFirst, RotateLeftFirst, RotateRightSecond,
				// then RotatingShotState.Clockwise.
				if (this == RotateRightFirst) {
					entity.nextState = entity.previousState == RotateLeftFirst ? RotateLeftSecond : RotateLeftFirst;
				}
				else if (this == RotateLeftFirst) {
					entity.nextState = entity.previousState == RotateRightFirst ? RotateRightSecond : RotateRightFirst;
				}
				else {
					// The Second instances match the First ones except for identity, so this
					// reference comparison is the only thing telling them apart.
					entity.nextState = this == RotateRightSecond ? RotatingShotState.Clockwise : RotatingShotState.CounterClockwise;
				}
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
		public override void teardown(CVariableOwner entity, object privateMembers,
			IState nextState) {}
	}
}
