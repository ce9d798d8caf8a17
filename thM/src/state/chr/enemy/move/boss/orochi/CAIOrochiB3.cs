/*
 * Acts as a one-shot switch that arms an Orochi attack phase. setup reaches the boss's pattern AI
 * entity and commits it to CAIList.reserved straight away. It then queues TwiddleAndAimedShots to
 * start after a delay of 120, and starts the gauge timer at 40. update, draw and teardown are
 * empty. Everything after setup happens in the pattern AI entity and the gauge, not in the entity
 * running this state.
 */
using brarozo.nineball.data.type;
using brarozo.nineball.data.chr;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.character;
using brarozo.thM.state.chr.enemy.move.zako;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using System;
using MathHelperEx = brarozo.nineball.util.math.MathHelperEx;
using Random = brarozo.nineball.util.math.RandomExtension;
using brarozo.nineball.entity;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.item;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi {
	/// <summary>
	/// ステートクラス：オロチ攻撃３
	/// </summary>
	internal sealed class CAIOrochiB3 : CState<CVariableOwner, object> {
		#region "fields and properties"

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIOrochiB3();

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAIOrochiB3"/>クラスの初期化を行います。
		/// </summary>
		private CAIOrochiB3() { }

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// EBossAI.pattern picks the boss's pattern AI entity, which is driven from here
			// instead of this state's own entity.
			CEntity basicAI = EBossAI.pattern.getEntity((CEnemy)entity.owner);
			// Setting reserved and committing at once replaces whatever pattern was running before
			// the next one is queued. false is passed through to commitNextState.
			basicAI.nextState = CAIList.reserved;
			basicAI.commitNextState(false);
			// nextState is set after the commit, so TwiddleAndAimedShots becomes a pending state
			// rather than the one just committed.
			basicAI.nextState = Attack.TwiddleAndAimedShots.instance;
			// 120 is the delay the pattern entity waits before the pending change to
			// TwiddleAndAimedShots takes effect.
			basicAI.delayChangeState = 120;
			// The timer value is written before startTimer, so the gauge starts counting from 40.
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
		}

		/// <summary>
		/// ステートにおける描画処理を記述します。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }

		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }

		#endregion // "methods"
	}
}
