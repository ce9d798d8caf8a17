using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim {
    /// <summary>
    /// 一定時間待機した後、次の行動へ移行する状態です。
    /// </summary>
    internal sealed class ExpiringToggleState : CState<CVariableOwner, object> {

        /// <summary>
        /// <see cref="AimedWideShotState" />に移行する状態のインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> ShortTimer
            = new ExpiringToggleState(60);

        /// <summary>
        /// <see cref="BlueRocketDropState" />に移行する状態のインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> LongTimer
            = new ExpiringToggleState(130);

        /// <summary>
        /// 移行までの時間を取得します。
        /// </summary>
        private readonly int expires;

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="expires">
        /// 移行までの時間を格納した<see cref="int" />です。
        /// </param>
        private ExpiringToggleState( int expires ) {
            this.expires = expires;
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
        public override void setup( CVariableOwner entity, object privateMembers ) {
            // expires counts from entry into this state.
            entity.resetCounter();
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
        public override void update( CVariableOwner entity, object privateMembers, GameTime gameTime ) {
            // The test uses >=, so a counter that has passed expires still triggers. A transition
            // that is already queued is never overwritten.
            if( ( entity.counter >= expires )
                && ( entity.nextState == null ) ) {
                // The target is chosen by identity. ShortTimer (60 frames) leads to the wide shot.
                // Every other instance, including LongTimer (130 frames), leads to the rocket
                // drop.
                entity.nextState = this == ShortTimer ? AimedWideShotState.instance : BlueRocketDropState.instance;
            }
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
        public override void teardown( CVariableOwner entity, object privateMembers,
            IState nextState ) {
            // 何もしないかヌル参照を指定してください。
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
        public override void draw( CVariableOwner entity, object privateMembers, GameTime gameTime ) {
            // 何もしないかヌル参照を指定してください。
        }
    }
}
