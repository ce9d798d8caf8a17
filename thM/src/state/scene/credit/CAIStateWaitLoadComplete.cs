namespace brarozo.thM.state.scene.credit {
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// <para>スタッフロールステートの実行準備ステート。</para>
    /// <para>Perform readiness state staff roll state.</para>
    /// </summary>
    internal sealed class CAIStateWaitLoadComplete : CState<CEntity, CSceneCredit.CPrivateMembers> {
        /// <summary>
        /// Private, so the only instance is the static one exposed below.
        /// </summary>
        private CAIStateWaitLoadComplete() { }

        /// <summary>
        /// <para>ステートの初期化処理を実装する。</para>
        /// <para>Implementation state state initialization process.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        public override void setup(CEntity entity, CSceneCredit.CPrivateMembers privateMembers) { }

        /// <summary>
        /// <para>ステートの更新処理を実装する。</para>
        /// <para>Implementation state update process.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="gameTime">
        /// <para>ゲーム時間のスナップショット。</para>
        /// <para>Snapshot of game time.</para>
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        public override void update(CEntity entity, CSceneCredit.CPrivateMembers privateMembers, GameTime gameTime) {
            // Waits until the loader has reached CState.empty, then moves this entity to
            // CState.empty too. Until then each update does nothing, and setup, draw and teardown
            // are all empty.
            if(privateMembers.loader.currentState == CState.empty) { entity.nextState = CState.empty; }
        }

        /// <summary>
        /// <para>ステートの描画処理を実装する。</para>
        /// <para>Implementation state drawing process.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="gameTime">
        /// <para>ゲーム時間のスナップショット。</para>
        /// <para>Snapshot of game time.</para>
        /// </param>
        public override void draw(CEntity entity, CSceneCredit.CPrivateMembers privateMembers, GameTime gameTime) { }

        /// <summary>
        /// <para>ステートを実行する前後の処理を実装する。</para>
        /// <para>Implementing process before and after executing the state.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="nextState">
        /// <para>次に実行するステートクラス。</para>
        /// <para>Item to be executed next state class.</para>
        /// </param>
        public override void teardown(CEntity entity, CSceneCredit.CPrivateMembers privateMembers, IState nextState) { }

        /// <summary>
        /// <para>唯一となるステートクラスを取得する。</para>
        /// <para>Obtain the state class that only.</para>
        /// </summary>
        public static readonly IState instance = new CAIStateWaitLoadComplete();
    }
}
