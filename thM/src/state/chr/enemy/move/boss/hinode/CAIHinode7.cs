/*
 * Main AI for the Hinode form. setup commits CAIList.reserved to the boss's pattern entity at once
 * and queues HinodeGunPortWanderBState.instance behind a delay of 120. It sets the shared CGauge
 * timer to 30 and starts it. It also sets CAIList.reserved as the next state of the move entity
 * and clears isTolerantBomb. teardown drops a centre item and a nine-item ring at the boss's
 * position, then sets isTolerantBomb back to true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.hinode.Phase7;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.flyweight.chr.ai;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
    /// <summary>三出光形態のメインとなる AI 。</summary>
    internal sealed class CAIHinode7 : CState<CVariableOwner, object>
    {
        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHinode7();
        /// <summary>このクラスのコンストラクタ。</summary>
        private CAIHinode7() { }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The owner is cast once so that the pattern entity, the move entity and the bomb flag
            // are all reached through the same CEnemy.
            CEnemy chr = (CEnemy)entity.owner;
            {
                CEntity entityBase = EBossAI.pattern.getEntity(chr);
                // The reserved state is committed first, so the later assignment of
                // HinodeGunPortWanderBState.instance is not consumed by this commit.
                entityBase.nextState = CAIList.reserved;
                entityBase.commitNextState(false);
                // The new pattern is queued, not started. delayChangeState 120 holds it back.
                entityBase.nextState = HinodeGunPortWanderBState.instance;
                entityBase.delayChangeState = 120;
            }
            // This writes to the shared CGauge singleton, so a timer of 30 replaces the previous
            // phase's value before startTimer runs.
            CGauge gauge = CGauge.instance;
            gauge.timer = 30;
            gauge.startTimer();
            // Here the move entity only gets a next state and nothing is committed. When it
            // changes depends on that entity's own delay handling, unlike the pattern entity
            // above.
            EBossAI.move.getEntity(chr).nextState = CAIList.reserved;
            // The flag is cleared for as long as this state is active, and teardown sets it back
            // to true.
            chr.isTolerantBomb = false;
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // Unlike CAIHinode5S, this teardown calls no base teardown and drops no
            // CStateItemExtend item.
            CEnemy chr = (CEnemy)entity.owner;
            // One item with argument 32 goes at the boss's exact position before the ring is
            // placed.
            CItemManager.instance.create(chr.position, 32);
            const int ANGLE = 9;
            Vector2 V = new Vector2(0.0f, 10.0f);
            const float LENGTH = 5.0f;
            const float RADIAN = (float)Math.PI * 2.0f / ANGLE;
            // Nine items are spaced 2π/9 (40°) apart at radius 10 × 5 = 50. For i = 0 the offset
            // is (0, 50), and for i = 1 it is about (−32.1, 38.3).
            for (int i = 0; i < ANGLE; ++i)
            {
                Vector2 vec = Vector2.Transform(V, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, RADIAN * i)) * LENGTH;
                CItemManager.instance.create(chr.position + vec, 24);
            }
            // This restores the flag that setup cleared, so the boss leaves this state with
            // isTolerantBomb true.
            chr.isTolerantBomb = true;
        }
    }
}
