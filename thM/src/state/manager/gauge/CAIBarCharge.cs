namespace brarozo.thM.state.manager.gauge
{
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.entity.game.manager;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// ゲージのバーを0から現在の値まで溜める状態です。
    /// </summary>
    /// <seealso cref="CStateGauge"/>
    internal sealed class CAIBarCharge : CState<CEntity, CStateGauge>
    {
        // #define
        private const int INTERVAL = 120;

        // public
        /// <summary>状態のインスタンスを取得します。</summary>
        /// <seealso cref="IState{object, object}"/>
        /// <seealso cref="CState{CEntity, Type}"/>
        public static readonly IState<CEntity, CStateGauge>
            instance = new CAIBarCharge();

        // ** METHOD
        // private
        /// <summary>
        /// 隠蔽コンストラクタ。
        /// </summary>
        private CAIBarCharge()
        {
        }

        // public
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <seealso cref="IState{object, Type}.setup"/>
        /// <seealso cref="CState{CEntity, Type}.setup"/>
        /// <remarks>
        /// 状態が開始される直前に実行されます。<br />
        /// 状態遷移を防ぎたい場合は、状態遷移命令を行わなければ良いだけです。
        /// </remarks>
        public override void setup(CEntity entity, CStateGauge privateMembers)
        {
            // Restart the counter so the charge eases in from an empty bar.
            entity.resetCounter();
        }

        /// <summary>
        /// 状態を更新します。この実装が状態の根幹に当たります。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="gameTime">フレーム時間。</param>
        /// <seealso cref="IState{object, Type}.update"/>
        /// <seealso cref="CState{CEntity, Type}.update"/>
        /// <seealso cref="GameTime"/>
        /// <remarks>
        /// 状態遷移をしない限り、この関数は一定間隔ごとに
        /// 実行され続けます。
        /// </remarks>
        public override void update
            (CEntity entity, CStateGauge privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            // This is the fill of the current life unit. The -1 makes an exact multiple read as
            // nearly full, not empty. E.g. with unit 1000, life 2500 gives 499/1000 and life 2000
            // gives 999/1000.
            float lifeRate = (CGauge.instance.character.life - 1)
                % CGauge.instance.unitMaxLife
                / (float)CGauge.instance.unitMaxLife;
            // Eases out over INTERVAL (120) frames and is clamped, so it stays within 0 to 1.
            float amount = CInterpolate.amountOutQuadClamp(counter, INTERVAL);
            // Stop charging once the animation ends or the bar reaches the boss's real fill, then
            // hand over to CAIBar.
            if (counter >= INTERVAL || amount >= lifeRate)
                entity.nextState = CAIBar.instance;
            // Also written on the frame of the transition, so the bar holds the last charged
            // amount.
            privateMembers.bar = amount;
        }

        /// <summary>
        /// 描画状態ならば、描画を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="gameTime">フレーム時間。</param>
        /// <seealso cref="IState{object, object}.draw"/>
        /// <seealso cref="CState{CEntity, Type}.draw"/>
        /// <seealso cref="GameTime"/>
        public override void draw
            (CEntity entity, CStateGauge privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 次の <see cref="IState{T1, T2}"/> が実行準備状態になる直前に呼ばれます。
        /// 状態の終了処理を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="nextState">
        /// 実行準備状態になろうとしている <see cref="IState"/>。</param>
        /// <seealso cref="IState{object, Type}.teardown"/>
        /// <seealso cref="CState{CEntity, Type}.teardown"/>
        public override void teardown
            (CEntity entity, CStateGauge privateMembers, IState nextState)
        {
        }
    }
}
