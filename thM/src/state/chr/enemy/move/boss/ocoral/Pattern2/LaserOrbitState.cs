using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern2 {
    /// <summary>
    /// オモロール。親機に追従しながら定期的にレーザーを撃つ子機です。
    /// </summary>
    internal sealed class LaserOrbitState : CState<CVariableOwner, object> {

        /// <summary>
        /// 移動状態に移行するインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new LaserOrbitState();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private LaserOrbitState() {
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
            CEnemy owner = ( ( CEnemy )entity.owner );
            CCharacter parent = owner.parent;
            // A shadow without a parent removes itself and skips the rest of the update.
            if( parent == null ) {
                owner.Dispose();
                return;
            }
            // values[1] and values[2] hold the offset from the parent. ShadowRingMoveState writes
            // unit vectors, so the offset is one unit long.
            Vector2 local = new Vector2( owner.values[ 1 ], owner.values[ 2 ] );
            // Velocity is the whole gap to the target point, not a fraction of it.
            owner.velocity = ( parent.position + local - owner.position );
            int v0 = ( int )( owner.values[ 0 ] );
            // 10.9375 = 700 / 64, so shadows 0 to 63 are spread evenly across the 700-frame
            // period. The +350 shifts this by half a period: shadow 0 fires at counter 350 and
            // shadow 32 at counter 0. The int cast drops fractions, so spacing alternates between
            // 10 and 11 frames.
            int counter = entity.counter + 350 + ( int )( v0 * 10.9375f );    // 350 = 22 * 16 - 2。
            // Each shadow fires once every 700 frames; 64 shadows together give a laser roughly
            // every 11 frames.
            if( counter % 700 == 0 ) {
                laser( owner );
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
            // 何もしないかヌル参照を指定してください。
        }

        /// <summary>
        /// レーザーを放ちます。
        /// </summary>
        /// <param name="enemy">
        /// 所有者の<see cref="CEnemy" />を指定します。
        /// </param>
        private void laser( CEnemy enemy ) {
            CGame.se.play( EAudioIndex.lazer00.getAsset() );
            CLaser laser = ( ( CLaser )
                CLaserManager.enemy.create( CAILaser.instance,
                state.chr.laser.CStateGraphics.whiteCard, enemy.position, new Vector2( 24.0f, 0.0f ) ) );
            laser.parent = enemy;
            laser.delay = 5;
            laser.vector2Angle = laser.convertToAngleNOOP;
            laser.setAngleFromVector( Vector2.UnitY );
            // After a 5-frame delay it points down (UnitY) and grows 10 units per frame in length.
            laser.scaleDelta = new Vector2( 0.0f, 10.0f );
        }
    }
}
