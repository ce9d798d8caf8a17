/*
 * Fires a ring volley from the boss every 10 counts. On the volley at counter 60 it also queues
 * the next state, swapping between the plus and minus Genya states. The state keeps no data of its
 * own, and draw and teardown do nothing.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai5
{
    /// <summary>
    /// ボス：玄耶：スペルカード2
    /// </summary>
    internal sealed class CAIGenyaRoundShot : CState<CVariableOwner, object>
    {
        /// <summary>
        /// <see cref="CAIGenyaRoundShot"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIGenyaRoundShot();

        private CAIGenyaRoundShot()
        {
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The reset makes the first volley fall on counter 0.
            entity.resetCounter();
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
            // Volleys fire at counters 0, 10, 20 and so on, one frame in ten.
            if ((counter % 10) == 0)
            {
                // counter/10 reaches 6 at counter 60, on the seventh volley, which still fires
                // below. A previous state of plus leads to minus; any other previous state,
                // including minus, leads to plus.
                if ((counter / 10) >= 6)
                    entity.nextState = (entity.previousState == GenyaPlusState.plus) ? GenyaPlusState.minus : GenyaPlusState.plus;
                CGame.se.play(EAudioIndex.tan01.getAsset());
                CEnemy enemy = (CEnemy)entity.owner;
                // Each volley starts at the boss position with a base velocity of (0, 2.7) and
                // uses 12 and 5 as the pattern's count arguments. Every bullet gets the shared
                // shot AI and the aqua ring graphic.
                CPatternShot._roundShot01(enemy.position, new Vector2(0, 2.7f), 12, 5,
                    Pattern2.CAIShot.instance, CStateStatic.aquaRing);
            }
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
        }
    }
}
