using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
	/// <summary>
	///     第2面ボス。
	/// </summary>
	internal sealed class CStateMarisaB : CStateBossBase {
		/// <summary>
		///     <see cref="CStateMarisaB"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateMarisaB();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		public CStateMarisaB() : base(23000, 5000, new Rectangle(0, 0, 108, 12)) {}

		/// <summary>
		///     動作モードステートの配列を取得します。
		/// </summary>
		protected override IState[] mode {
			// A new array is built on each read, so changing the returned array does not affect
			// later reads. The modes are listed as B1, B1S, B2, B2S.
			get {
				return new IState[] { CAIMarisaB1.instance, //
				CAIMarisaB1S.instance,  //
				CAIMarisaB2.instance,  //
				CAIMarisaB2S.instance};
			}
		}
	}

	/// <summary>
	///     2面ボス:マリサ<br/>
	///     行動パターン: ダブルスパーク・イベント後
	/// </summary>
	internal sealed class CAIMarisaB2 : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="CAIMarisaB2"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIMarisaB2();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private CAIMarisaB2() {}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			// This decay value is set as a fixed number, not as a multiple of any rate.
			owner.decay = 10f;
			// The move AI is sent back to its home position while the pattern AI waits.
			EBossAIExtension.getEntity(EBossAI.move, owner).nextState =
				CAIMoveHome.instance;
			CEntity entityPattern = EBossAIExtension.getEntity(EBossAI.pattern, owner);
			// The pattern AI starts the aimed burst 180 frames after this mode begins.
			entityPattern.delayChangeState = 180;
			entityPattern.nextState = Attack.CAIAimedBurst.instance;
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
			GameTime gameTime) {}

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
	///     2面ボス:マリサ<br/>
	///     行動パターン: マリサキックA
	/// </summary>
	internal sealed class CAIMarisaA1 : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="CAIMarisaA1"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIMarisaA1();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private CAIMarisaA1() {}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			// noMoreMove is queued on the move AI, so the boss stays put during this mode.
			EBossAIExtension.getEntity(EBossAI.move, owner).nextState =
				CAIMoveHome.noMoreMove;
			CEntity entityPattern = EBossAIExtension.getEntity(EBossAI.pattern, owner);
			// The reserved state is committed at once. This ends the previous pattern now, not
			// when the queued state takes over.
			entityPattern.nextState = CAIList.reserved;
			entityPattern.commitNextState(false);
			// The spiral volley is then queued behind a 120-frame delay. It overwrites the
			// reserved state that was just committed.
			entityPattern.nextState = //
 Attack.SpiralVolley.patternA;
			entityPattern.delayChangeState = 120;
			// The gauge timer is set to 35 before it is started.
			CGauge.instance.timer = 35;
			CGauge.instance.startTimer();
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
			GameTime gameTime) {}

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
			IState nextState) {
			CEnemy boss = (CEnemy)entity.owner;
			// The batch drop and one big power item both spawn at the boss's position when the
			// mode ends.
			CItemManager.instance.create(boss.position, 5);
			CItemManager.instance.create(CStateItemPower.big, boss.position);
		}
	}
}
