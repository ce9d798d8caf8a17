namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.boss.mei.ai;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using brarozo.thM.data;

    /// <summary>
    /// AI: ボス[冥] 弾幕開始モード
    /// </summary>
    internal sealed class MeiSetupState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new MeiSetupState();

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private MeiSetupState()
        {
            // ｎｏｔｈｉｎｇ ｔｏ ｄｏ．
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Sets up the opening of Mei's barrage. Mei is made invincible, sent back to the
            // default home position, and queued to wait for the event state.
            CEnemy enemy = (CEnemy)entity.owner;
            // Counting restarts from zero on entry, so later states that read the counter start
            // clean.
            enemy.resetCounter();
            // Invincible from this point. This state never clears the flag; update and teardown
            // are empty.
            enemy.invincible = true;
            // The assignment runs first. homePosition is overwritten with the default, then that
            // same value is passed as the destination of the slowing move, with 80 as its second
            // argument.
            enemy.moveSlowdown(
                enemy.homePosition = CEnemy.defaultHomePosition, 80);
            // The next state goes to the boss AI pattern slot for this enemy, not to
            // entity.nextState. This state keeps running until that slot switches.
            EBossAI.pattern.getEntity(enemy).nextState = MeiWaitEventState.instance;
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 状態実行内容の描画を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
        }
    }
}
