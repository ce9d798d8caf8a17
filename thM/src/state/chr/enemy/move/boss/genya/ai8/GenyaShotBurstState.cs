using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai8 {
	/// <summary>
	///     4面ボス:鍵山雛<br/>
	///     行動パターン: 1回散弾ストップ
	/// </summary>
	internal sealed class GenyaShotBurstState : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="GenyaShotBurstState"/>のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> ForwardBurst = new GenyaShotBurstState(CAIShot.Clockwise),
			BackwardBurst = new GenyaShotBurstState(CAIShot.CounterClockwise);
		/// <summary>
		///     球攻撃で使用するステートです。
		/// </summary>
		private readonly IState stateShot;

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		/// <param name="stateShot">球攻撃で使用するステート。</param>
		private GenyaShotBurstState(IState stateShot) {
			// The only difference between ForwardBurst and BackwardBurst is this shot AI
			// (CAIShot.Clockwise or CounterClockwise).
			this.stateShot = stateShot;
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
			// A burst fires every 3 counts.
			if (counter % 3 == 0) {
				CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.tan00));
				// From count 30 on, LaserRingState is queued only if no next state is already set,
				// so a state queued elsewhere is not replaced. The burst on that count still
				// fires.
				if (counter / 3 >= 10 && entity.nextState == null) {
					entity.nextState = Pattern10.LaserRingState.instance;
				}
				CEnemy boss = (CEnemy)entity.owner;
				Vector2 position = boss.position;
				System.Random cRandom = CStaticRandom.random;
				int addCount = (ushort)CVolatileData.difficulty;
				// With difficulty d, the burst has 3 + 7d pink balls at speed 3 + 0.2d. For
				// example, d = 0 gives 3 balls at 3.0, and d = 3 gives 24 balls at 3.6.
				int num = 3 + addCount * 7;
				float speed = 3f + addCount * 0.2f;
				// Each burst starts from a random angle.
				Vector2 angle = CVectorUtil.createVector2(1f, cRandom.
					nextFloat() * MathHelper.TwoPi);
				Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
					MathHelper.TwoPi / num);
				int i = num;
				while (--i >= 0) {
					CShot shot = CShotManager.enemy.createDelayShot(stateShot,
						CStateStatic.pinkBall, position, 10);
					// Each ball adds up to 0.5 of random speed, so the ring spreads out as it
					// travels.
					shot.velocity = angle * (speed + cRandom.nextFloat() * 0.5f);
					angle = //
Vector2.Transform(angle, rotate);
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

	/// <summary>
	///     4面ボス:鍵山雛<br/>
	///     行動パターン: 分裂する包丁レーザー
	/// </summary>
	internal sealed class CAILaser : CState<CLaser, object> {
		/// <summary>
		///     <see cref="CAILaser"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CLaser, object> instance = new CAILaser();
		/// <summary>
		///     包丁レーザーのディレイ値です。
		/// </summary>
		private const int DELAY = 90;
		/// <summary>
		///     実際に処理を行うステートのアダプタです。
		/// </summary>
		private readonly IState<CLaser, object> adaptee = //
 common.CAIKnifeLaser.instance;

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private CAILaser() {}

		/// <summary>
		///     包丁レーザーを生成します。
		/// </summary>
		/// <param name="position">包丁レーザーの出現位置。</param>
		/// <param name="target">包丁レーザーが向かう方向を表すベクトル。</param>
		/// <returns>生成した包丁レーザーインスタンスを返します。</returns>
		public static CLaser create(Vector2 position, Vector2 target) {
			// Lasers made from outside always start at split level 0.
			return create(position, target, 0);
		}

		/// <summary>
		///     包丁レーザーを生成します。
		/// </summary>
		/// <param name="position">包丁レーザーの出現位置。</param>
		/// <param name="target">包丁レーザーが向かう方向を表すベクトル。</param>
		/// <param name="level">包丁レーザー発射回数。</param>
		/// <returns>生成した包丁レーザーインスタンスを返します。</returns>
		private static CLaser create(Vector2 position, Vector2 target, int level) {
			CLaser laser = CLaserManager.enemy.create(instance,
				CStateGraphics.aquaBall, position, new Vector2(16f, 560f));
			// values[2] holds the split level and values[0..1] the direction. update reads them
			// back when the laser splits.
			laser.vector2Angle = laser.convertToAngleNOOP;
			laser.setAngleFromVector(target);
			laser.delay = DELAY;
			laser.values[2] = level;
			laser.values[0] = target.X;
			laser.values[1] = target.Y;
			return laser;
		}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CLaser entity, object privateMembers) {
			// Every lifecycle call is forwarded to CAIKnifeLaser. This class adds only the
			// splitting and the kill timer.
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		///     ステートの実行内容を更新します。このメソッドは通常、毎フレーム実行します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="gameTime">サイクルタイム情報。</param>
		public override void update(CLaser entity, object privateMembers,
			GameTime gameTime) {
			adaptee.update(entity, privateMembers, gameTime);
			int difficulty = (ushort)CVolatileData.difficulty;
			// Only lasers at level 0 split. Their children get level 1, so the splitting never
			// goes past one generation.
			int MAX_SPLIT_LEVEL = 0;
			int currentShot = (int)entity.values[2];
			// The split happens once, on the count equal to a quarter of the laser's delay.
			if (entity.counter == entity.delay / 4 &&
				currentShot <= MAX_SPLIT_LEVEL) {
				// Even difficulty values split into 2 directions, odd values into 4.
				int splitNumber = 2 + (difficulty & 1) * 2;
				float rotateSpan = MathHelper.TwoPi / splitNumber;
				Vector2 cent = entity.position, head = entity.head;
				Vector2 angle = new Vector2(entity.values[0], entity.values[1]);
				Quaternion rotate = Quaternion.CreateFromAxisAngle(
					Vector3.UnitZ, rotateSpan);
				// The children start half a span off the parent's direction: ±90 degrees for 2
				// ways, or 45, 135, 225 and 315 degrees for 4 ways.
				angle = CVectorUtil.rotate(angle, rotateSpan * 0.5f);
				// MAX_VECTOR_COUNT is 5 for difficulty 0-1 and 6 for 2-3. Since the loop stops
				// before 0, only i = 2 and 1 run. For example, at 2/5 and 1/5 of the way from the
				// centre to the head.
				int MAX_VECTOR_COUNT = //
					5 + (int)(difficulty * 0.5f), VECTOR_COUNT = //
					3;
				currentShot++;
				int i = VECTOR_COUNT;
				while (--i > 0) {
					Vector2 vectorFollow = Vector2.Lerp(cent, head, (float)i /
						MAX_VECTOR_COUNT);
					int j = splitNumber;
					// Each spawn point gets splitNumber children. The direction turns a full
					// circle per point, so both points use the same directions.
					while (--j >= 0) {
						create(vectorFollow, angle, currentShot);
						angle = Vector2.Transform(angle, rotate);
					}
				}
				CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.lazer00));
			}
			// The laser is removed at count 135 (DELAY 90 × 1.5), whatever the adaptee does.
			if (entity.counter >= DELAY * 1.5f) {
				entity.kill();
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
		public override void draw(CLaser entity, object privateMembers,
			GameTime gameTime) {
			adaptee.draw(entity, privateMembers, gameTime);
		}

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
		public override void teardown(CLaser entity, object privateMembers, IState nextState) {
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
