using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai {
	/// <summary>
	///     メイ。<br/>
	///     行動パターン: 何もしない
	/// </summary>
	internal sealed class MeiWaitEventState : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="MeiWaitEventState"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new MeiWaitEventState();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private MeiWaitEventState() {}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity,
			object privateMembers) {
			// The counter is reset on entry, although only the event flag decides when this state
			// ends.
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
			// The state polls the event flag every frame. Once no event is running it requests
			// CAIList.reserved, and that request leads into teardown below.
			if (!CEventManager.instance.isEventRunning) {
				entity.nextState = CAIList.reserved;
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
			IState nextState) {
			CEnemy boss = (CEnemy)entity.owner;
			// Invincibility is lifted only here, when the event is over.
			boss.invincible = false;
			EBossAIExtension.getEntity(EBossAI.move, boss).nextState =
				CAIMoveHome.instance;
			// The reserved state requested in update is replaced by the gun-port attack. That
			// attack starts 90 frames later.
			entity.nextState = CAIMeiGunPortShot.instance;
			entity.delayChangeState = 90;
			// The pattern count restarts at 0 for the new phase. The gauge timer is set to 40 and
			// started.
			boss.patternCount = 0;
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
		}
	}
}
