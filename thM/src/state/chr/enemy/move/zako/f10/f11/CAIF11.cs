namespace brarozo.thM.state.chr.enemy.move.zako.f10.f11
{
    using brarozo.nineball.state;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.zako.Phase10.Phase11.ai;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// AI: F11
    /// </summary>
    internal class CAIF11 : CStateBase
    {
        /// <summary>
        /// Standard タイプのインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> Standard =
            new CAIF11(CStateTimedSwitch.ShortTimer);

        /// <summary>
        /// Alternate タイプのインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> Alternate =
            new CAIF11(CStateTimedSwitch.LongTimer);

        /// <summary>
        /// 発射モードのステート。
        /// </summary>
        private readonly IState stateAttack;

        /// <summary>
        /// 引数付きで F11 AI を初期化します。
        /// </summary>
        /// <param name="stateAttack">発射モードのステート。</param>
        private CAIF11(IState stateAttack)
        {
            // Standard and Alternate differ only in this attack state: ShortTimer or LongTimer.
            this.stateAttack = stateAttack;
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            // Life cap of 127 for this enemy.
            entity.maxLife = 127;
            // The AI list is cut to one slot, and that slot is given the attack state before base
            // setup runs.
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = stateAttack;
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CEnemy entity, object privateMembers, IState nextState)
        {
            // Items drop only when the enemy was killed (life at or below 0). Leaving any other
            // way drops nothing.
            if (entity.life <= 0)
            {
                Vector2 position = entity.position;
                CItemManager.instance.create(position);
            }
            // The base teardown runs after the drop, which reads the position first.
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
