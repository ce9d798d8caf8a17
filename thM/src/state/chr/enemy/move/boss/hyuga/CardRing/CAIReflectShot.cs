using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.CardRing {
    /// <summary>
    /// 日向の弾。画面内で跳ね返ります。
    /// </summary>
    internal sealed class CAIReflectShot : CState<CShot, object> {

        /// <summary>
        /// 反射弾の行動状態を取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CAIReflectShot();

        /// <summary>
        /// カメラ外にある水平座標の範囲を取得します。
        /// </summary>
        private readonly Rectangle fieldHorizontal;
        
        /// <summary>
        /// カメラ外にある垂直座標の範囲を取得します。
        /// </summary>
        private readonly Rectangle fieldVertical;

        /// <summary>
        /// 模倣する行動処理を取得します。
        /// </summary>
        private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAIReflectShot() {
            // Each rectangle is the field stretched by 32768 on one axis only, so it tests one
            // axis alone.
            Rectangle fieldArea = CFrame.instance.fieldArea;
            fieldHorizontal = fieldArea;
            // Widened sideways, fieldHorizontal fails Contains only when Y leaves the field's top
            // or bottom.
            fieldHorizontal.Inflate( 32768, 0 );
            fieldVertical = fieldArea;
            // Stretched vertically, fieldVertical fails Contains only when X leaves the field's
            // left or right.
            fieldVertical.Inflate( 0, 32768 );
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
            // The default shot update runs first, so the bounds test sees the position after this
            // frame's move.
            adaptee.update( entity, privateMembers, gameTime );
            Point position = entity.position.toPoint();
            // x is true when the shot is past the top or bottom edge.
            bool x = !fieldHorizontal.Contains( position );
            // y is true when the shot is past the left or right edge.
            bool y = !fieldVertical.Contains( position );
            if( x || y ) {
                Vector2 velocity = entity.velocity;
                // A side exit flips the horizontal speed, and a top or bottom exit flips the
                // vertical speed. At a corner both are flipped.
                velocity.X *= y ? -1 : 1;
                velocity.Y *= x ? -1 : 1;
                entity.velocity = velocity;
                // After a bounce the shot goes back to the default enemy-shot state. This is
                // skipped if another transition is already queued.
                if( entity.nextState == null ) {
                    entity.nextState = adaptee;
                }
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
