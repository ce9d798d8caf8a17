using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern {
    /// <summary>
    /// ボス会場入りした後の位置調整です。
    /// </summary>
    internal sealed class CoralMoveState : CState<CVariableOwner, object> {

        /// <summary>
        /// 本体用の<see cref="CoralMoveState" />クラスのインスタンスを
        /// 取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> coral;

        /// <summary>
        /// 子機用の<see cref="CoralMoveState" />クラスのインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> oral;

        /// <summary>
        /// 静止するまでに使うフレーム数。
        /// </summary>
        private const int EXPIRES = 60;

        /// <summary>
        /// 目標地点を取得します。
        /// </summary>
        private readonly Vector2 target;

        /// <summary>
        /// 次へ移行する状態を取得します。
        /// </summary>
        private readonly IState nextState;

        /// <summary>
        /// <see cref="CoralMoveState" />クラスの新しいインスタンスを初期化します。
        /// </summary>
        static CoralMoveState() {
            // The static constructor reads CFrame, so CFrame.instance must be ready before this
            // class is first used.
            Vector2 center = CFrame.instance.centerV2;
            Rectangle fieldArea = CFrame.instance.fieldArea;
            // The body goes to the field's horizontal centre, 24 units below the top edge, and
            // then summons shadows.
            coral = new CoralMoveState( new Vector2( center.X, fieldArea.Top + 24 ), SummonShadowsState.instance );
            // The child goes 16 units left of the field's right edge at the default home height,
            // and then moves to a corner.
            oral = new CoralMoveState( new Vector2( fieldArea.Right - 16, CEnemy.defaultHomePosition.Y ), MoveToCornerState.instance );
        }

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="target">
        /// 目標地点。
        /// </param>
        /// <param name="nextState">
        /// 次へ移行する状態。
        /// </param>
        private CoralMoveState( Vector2 target, IState nextState ) {
            this.target = target;
            this.nextState = nextState;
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
            // Resetting the counter measures EXPIRES from entry. That makes frame 60 the end of
            // the glide.
            entity.resetCounter();
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // The move slot is parked so no other movement competes with the glide below.
            EBossAI.move.getEntity( enemy ).nextState = CAIList.reserved;
            // The enemy slows into the target over 60 frames.
            enemy.moveSlowdown( target, EXPIRES );
            // Only the body instance drives the child, and only when a child exists.
            if( ( this == coral ) && ( enemy.childs[ 0 ] != null ) ) {
                enemy.childs[ 0 ].aiList[ 0 ].nextState = oral;
            }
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
            // This fires on exactly frame 60, and only if no other transition is already queued.
            if( ( entity.counter == EXPIRES ) && ( entity.nextState == null ) ) {
                CEnemy boss = ( ( CEnemy )entity.owner );
                // The body stays in this state and starts its next step through the user01 slot.
                // The child switches its own state.
                if( this == coral ) {
                    EBossAI.user01.getEntity( boss ).nextState = nextState;
                } else {
                    entity.nextState = nextState;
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
            // Every shadow is killed on exit from either instance.
            CEnemyManager.shadow.ForEach( CEnemyManager.allKill );
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // The enemy glides back to its home position over 50 frames.
            enemy.moveSlowdown( enemy.homePosition, 50 );
            // The body also parks the child's AI and sends the child home. The child's own
            // teardown does not do this.
            if( ( this == coral ) && ( enemy.childs[ 0 ] != null ) ) {
                CEnemy child = ( ( CEnemy )enemy.childs[ 0 ] );
                child.aiList[ 0 ].nextState = CAIList.reserved;
                child.moveSlowdown( child.homePosition, 50 );
            }
        }
    }
}
