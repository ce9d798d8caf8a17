using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.DecelerateShot {
    /// <summary>
    /// オモロールも静止する。もちろん本人も静止する。
    /// </summary>
    internal sealed class CoralRetreatState : CState<CVariableOwner, object> {

        /// <summary>
        /// <see cref="CoralRetreatState" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CoralRetreatState();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CoralRetreatState() {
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
        public override void setup( CVariableOwner entity, object privateMembers ) {
            // The counter is reset on entry.
            entity.resetCounter();
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // With no child, the body goes straight to the slowdown state itself and skips the
            // move.
            if( enemy.childs[ 0 ] == null ) {
                entity.nextState = OcoralSlowdownState.instance;
                return;
            }
            // The child slows down while the body glides to the fixed point (-512, -255) over 60
            // frames.
            enemy.childs[ 0 ].aiList[ 0 ].nextState = OcoralSlowdownState.instance;
            // Update does nothing, so this state lasts until something else queues a transition.
            enemy.moveSlowdown( new Vector2( -512.0f, -255.0f ), 60 );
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
            // The enemy returns home over 50 frames on every exit, including the no-child path.
            CEnemy enemy = ( ( CEnemy )entity.owner );
            enemy.moveSlowdown( enemy.homePosition, 50 );
            // The child, if present, is parked and sent home alongside the body.
            if( enemy.childs[ 0 ] != null ) {
                CEnemy child = ( ( CEnemy )enemy.childs[ 0 ] );
                child.aiList[ 0 ].nextState = CAIList.reserved;
                child.moveSlowdown( child.homePosition, 50 );
            }
        }
    }
}
