using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7 {
    /// <summary>
    /// オモロールの放つ小弾の行動クラスです。
    /// </summary>
    internal sealed class CAIShot : CState<CShot, object> {

        /// <summary>
        /// 自機狙い弾の行動状態インスタンスを取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance
            = new CAIShot();

        /// <summary>
        /// 真似する行動処理を取得します。
        /// </summary>
        private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAIShot() {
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
            // The default movement runs first, so the speed test sees this frame's velocity.
            adaptee.update( entity, privateMembers, gameTime );
            // This fires once the speed drops below 0.1, since 0.1² = 0.01.
            if( entity.velocity.LengthSquared() < 0.01f ) {
                System.Random random = CStaticRandom.random;
                // Acceleration is cleared so the new velocity is not changed afterwards by the old
                // deceleration.
                entity.accelerate = Vector2.Zero;
                // Speed is difficulty × 0.5 + 2.7. For example, 0 gives 2.7 and 2 gives 3.7.
                float pVelocity = ( ushort )CVolatileData.difficulty * 0.5f + 2.7f;
                Vector2 position = CPlayer.instance.position;
                // The new velocity points from the shot toward the player's current position, at
                // that speed.
                Vector2 v2 = ( position - entity.position ).normalize( Vector2.UnitY, pVelocity );
                // The direction is spread by nextBlur with π/18, which is 10°.
                entity.velocity = v2.rotate( random.nextBlur( MathHelper.Pi / 18.0f ) );
                // Going back to the default state makes the re-aim happen only once.
                entity.nextState = adaptee;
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
        public override void teardown( CShot entity, object privateMembers, IState nextState ) {
            adaptee.teardown( entity, privateMembers, nextState );
        }
    }
}
