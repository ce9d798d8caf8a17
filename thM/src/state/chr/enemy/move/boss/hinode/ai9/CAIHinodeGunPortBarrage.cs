/*
 * Runs a scripted barrage. setup clears the counters and decay, stops the move AI and glides the
 * boss to y = -120. Each update fires gun-port bullet events from a list loaded by key, and the
 * boss is damaged by its full life at counter 2200. teardown queues this same state again after 60
 * counts, sends the boss home and advances patternCount.
 */
using System.Collections.Generic;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.ai9
{
    /// <summary>
    /// ボス：日の出：スペルカード：砲台弾幕
    /// </summary>
    internal sealed class CAIHinodeGunPortBarrage : CState<CVariableOwner, object>
    {
        /// <summary>
        /// <see cref="CAIHinodeGunPortBarrage"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHinodeGunPortBarrage();

        /// <summary>
        /// The list is looked up once, when the singleton is built, and this one reference is
        /// shared by every activation.
        /// </summary>
        private readonly List<GunPortBulletEvent> bulletGroup =
            (GunPortDefinition.BULLET["hinode_09s"]);

        /// <summary>
        /// Frame count for the glide in setup.
        /// </summary>
        private const int LIMIT = 120;

        private CAIHinodeGunPortBarrage()
        {
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy owner = (CEnemy)entity.owner;
            entity.resetCounter();
            // Both the state's counter and the enemy's own counter are reset; the event helper
            // receives the owner, not this counter.
            owner.resetCounter();
            owner.decay = 0f;
            // Emptying the move AI keeps it from steering the boss while moveSlowdown below takes
            // over.
            EBossAI.move.getEntity(owner).setEmptyState();
            // The boss keeps its home X and heads for Y = -120 over LIMIT (120) frames.
            owner.moveSlowdown(new Vector2(owner.homePosition.X, -120f), LIMIT);
        }

        /// <summary>
        /// 機能更新処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            CEnemy owner = (CEnemy)entity.owner;
            // Called every frame; the helper decides from the owner which events in the list are
            // due.
            GunPortUtils.occurGunPortBulletEvent(owner, bulletGroup);
            // Dealing damage equal to the current life at exactly 2200 ends the phase by force if
            // the player has not.
            if (counter == 2200)
                owner.damage(owner.life);
        }

        /// <summary>
        /// 画面描画処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 無効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="nextState">次に有効になるデリゲート。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            CEnemy owner = (CEnemy)entity.owner;
            // Re-queues this state with a 60-count delay, matching the 60-frame glide back home on
            // the next line.
            entity.nextState = this;
            entity.delayChangeState = 60;
            owner.moveSlowdown(owner.homePosition, 60);
            ++owner.patternCount;
            // The move AI is handed the reserved state, undoing the empty state set in setup.
            EBossAI.move.getEntity(owner).nextState = CAIList.reserved;
        }
    }
}
