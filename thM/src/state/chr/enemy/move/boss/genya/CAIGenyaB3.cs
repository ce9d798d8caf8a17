/*
 * Main AI for the third Genya stage. setup works on the boss's separate pattern entity. It commits
 * CAIList.reserved to that entity at once, then queues GenyaPlusState.plus behind a delay of 120.
 * It also sets the shared CGauge timer to 40 and starts it. update, draw and teardown do no work.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.genya.ai5;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.genya
{
    /// <summary>幻矢3面のメインとなる AI 。</summary>
    internal sealed class CAIGenyaB3 : CState<CVariableOwner, object>
    {
        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIGenyaB3();
        /// <summary>このクラスのコンストラクタ。</summary>
        private CAIGenyaB3() { }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            {
                // The pattern entity is fetched through EBossAI.pattern for the owning CEnemy, so
                // it is a different entity from the one this state runs on.
                CEntity entityBase = EBossAI.pattern.getEntity((CEnemy)entity.owner);
                // The reserved state is committed before the real next state is written, so the
                // commit cannot consume the GenyaPlusState.plus assignment that follows.
                entityBase.nextState = CAIList.reserved;
                entityBase.commitNextState(false);
                // GenyaPlusState.plus is only queued here. delayChangeState 120 holds it back
                // instead of starting it in this same call.
                entityBase.nextState = GenyaPlusState.plus;
                entityBase.delayChangeState = 120;
            }
            // CGauge is a shared singleton, so this timer value replaces whatever the previous
            // phase left in it. The timer is set before startTimer runs.
            CGauge gauge = CGauge.instance;
            gauge.timer = 40;
            gauge.startTimer();
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int count = entity.counter;
            CEnemy chr = (CEnemy)entity.owner;
        }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
    }
}
