/*
 * Drives an enemy that drifts downward and spawns a shadow every 10 counter ticks, each aimed at
 * the player with a small random turn. Setup sets decay, gives a unit downward velocity and resets
 * the counter. Once the counter reaches LIMIT, update picks what comes next. It reserves the slot
 * if the enemy is within 128 of the field bottom; otherwise it requests this same state again, so
 * the cycle can repeat.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f5.ai {
    /// <summary>
    /// 下降する行動の状態です。
    /// </summary>
    internal sealed class BirdShadowState : CState<CVariableOwner, object> {

        /// <summary>
        /// 移動する状態のインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new BirdShadowState();

        /// <summary>
        /// 1 方向へ移動する時間。
        /// </summary>
        private const int LIMIT = 100;

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private BirdShadowState() {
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
            CEnemy enemy = ( ( CEnemy )entity.owner );
            enemy.decay = 10.0f;
            // Positive Y moves the enemy toward fieldArea.Bottom, which update tests against.
            enemy.velocity = Vector2.UnitY;
            // Resetting the counter restarts both the 10-tick spawn rhythm and the LIMIT timer.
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
            int counter = entity.counter;
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // This fires whenever the counter is a multiple of 10.
            if( counter % 10 == 0 ) {
                CGame.se.play( EAudioIndex.shadow.getAsset() );
                // The shadow gets a no-op move state and the bird-shadow animation, and it starts
                // at the enemy's position. So dir below is measured from the enemy.
                CShadow created = ( CShadow )CEnemyManager.shadow.create( CStateShadowBase.noop,
                    state.chr.enemy.anime.CStateBirdShadow.instance, enemy.position );
                created.parent = enemy;
                created.hitAreaB = -1.0f;
                Vector2 dir = ( CPlayer.instance.position - created.position );
                // 1024 is 32 squared. A player farther than 32 units gets a unit direction toward
                // them; any closer, the shadow just heads straight down, which also avoids
                // normalising a near-zero vector.
                if( dir.LengthSquared() > 1024.0f ) {
                    dir.Normalize();
                } else {
                    dir = Vector2.UnitY;
                }
                // NextDouble is in [0, 1), so the turn is always the same way, from 0 up to 0.2
                // radians, about 11.5 degrees.
                Quaternion rotate = Quaternion.CreateFromAxisAngle( Vector3.UnitZ,
                    ( ( float )CStaticRandom.random.NextDouble() ) * 0.2f );
                // The speed is 6.5 along dir. For example, dir (0, 1) turned by 0.1 gives about
                // (-0.65, 6.47).
                created.velocity = ( Vector2.Transform( dir * 6.5f, rotate ) );
            }
            // Because the test is >= rather than ==, the transition is requested on every update
            // from LIMIT on, until the state changes.
            if( counter >= LIMIT ) {
                // For a field bottom of 480, the enemy stops cycling once its Y exceeds 352.
                entity.nextState = enemy.position.Y > CFrame.instance.fieldArea.Bottom - 128 ? CAIList.reserved : instance;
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
    }
}
