using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai2 {
    /// <summary>
    /// 発射後回転する弾の行動クラスです。
    /// </summary>
    internal sealed class CAICurveShot : CState<CShot, object> {

        /// <summary>
        /// 真似する行動処理を取得します。
        /// </summary>
        private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

        /// <summary>
        /// 空の自機狙い弾状態を取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance
            = new CAICurveShot();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAICurveShot() {
            // 何もしないかヌル参照を指定してください。
        }

        /// <summary>
        /// この状態へ移行した直後の処理が行われます。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つエンティティを指定します。
        /// </param>
        /// <param name="privateMembers">
        /// 行動状態管理に使用するstate-local変数。
        /// 設定されていない場合は空になります。
        /// </param>
        public override void setup( CShot entity, object privateMembers ) {
            // The counter is reset before the default setup, so the 20 and 80 thresholds count
            // from entering this state.
            entity.resetCounter();
            adaptee.setup( entity, privateMembers );
        }

        /// <summary>
        /// この状態の影響下にあるフレームごとの一連の更新処理が行われます。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つエンティティを指定します。
        /// </param>
        /// <param name="privateMembers">
        /// 行動状態管理に使用するstate-local変数。
        /// 設定されていない場合は空になります。
        /// </param>
        /// <param name="gameTime">
        /// ゲームの更新用タイマー。
        /// </param>
        public override void update( CShot entity, object privateMembers, GameTime gameTime ) {
            // The default movement runs every frame. The cases below only change the turn rate.
            adaptee.update( entity, privateMembers, gameTime );
            switch( entity.counter ) {
            // At frame 20 the shot starts turning at the rate in values[0], which the spawner must
            // fill in.
            case 20:
                // Each case matches one exact counter value, so each step fires on that single
                // frame.
                entity.angular = entity.values[ 0 ];
                break;
            // At frame 80 turning stops, so the curve lasts 60 frames. After that the shot goes
            // back to the default enemy-shot behaviour.
            case 80:
                entity.angular = 0;
                entity.nextState = adaptee;
                break;
            }
        }

        /// <summary>
        /// 画面のフレームごとの一連の描画処理を行います。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つエンティティを指定します。
        /// </param>
        /// <param name="privateMembers">
        /// 行動状態管理に使用するstate-local変数。
        /// 設定されていない場合は空になります。
        /// </param>
        /// <param name="gameTime">
        /// ゲームの更新用タイマー。
        /// </param>
        public override void draw( CShot entity, object privateMembers, GameTime gameTime ) {
            adaptee.draw( entity, privateMembers, gameTime );
        }

        /// <summary>
        /// この状態へ移行する直前の処理が行われます。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つエンティティを指定します。
        /// </param>
        /// <param name="privateMembers">
        /// 行動状態管理に使用するstate-local変数。
        /// 設定されていない場合は空になります。
        /// </param>
        /// <param name="nextState">
        /// この状態から遷移する先にある状態。
        /// </param>
        public override void teardown( CShot entity, object privateMembers,
            IState nextState ) {
            adaptee.teardown( entity, privateMembers, nextState );
        }
    }
}
