/*
 * Boss AI state that sets up an attack pattern on entry and then does nothing more. On entry it
 * puts the enemy's pattern AI entity into a reserved state, queues the spiral ring shot to follow
 * after a delay of 120, and starts the shared gauge timer at 40. update, draw and teardown are
 * empty, so the pattern entity runs the attack on its own. Because one shared instance is exposed,
 * nothing per enemy is stored here.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.orochi.Attack;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi
{

    /// <summary>
    /// オロチA-1 のAIです。
    /// </summary>
    internal sealed class CAIOrochiA1 : CState<CVariableOwner, object>
    {

        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAIOrochiA1();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CAIOrochiA1() { }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Finds the pattern AI entity that belongs to the owning enemy; the cast assumes the
            // owner of this state holder is a CEnemy.
            CEntity ai = EBossAI.pattern.getEntity((CEnemy)entity.owner);
            // Commits the reserved state before the attack is assigned, so the second write to
            // nextState below queues the attack rather than replacing a reserved state that was
            // never applied.
            ai.nextState = CAIList.reserved;
            ai.commitNextState(false);
            // The spiral ring shot is queued as the following state, with the change held back by
            // the delay of 120 set next.
            ai.nextState = SpiralRingShotState.instance;
            ai.delayChangeState = 120;
            // The gauge is one shared instance; its timer is set to 40 before startTimer so the
            // countdown starts from that value.
            CGauge gauge = CGauge.instance;
            gauge.timer = 40;
            gauge.startTimer();
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        /// <param name="nextState">次ステート</param>
        /// <remarks>処理はこのフレーム内で即座に行なっても構いません。</remarks>
        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState)
        {
        }

    }

}
