using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
    /// <summary>
    /// ボスモードへの切り替わりです。
    /// </summary>
    internal sealed class CAIMarisaEx1 : CState<CVariableOwner, object> {

        /// <summary>
        /// 移動切り替わりインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CAIMarisaEx1();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAIMarisaEx1() {
            // 何もしないかヌル参照を指定してください。
        }

        /// <summary>
        /// この状態へ移行した直後の処理が行われます。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つ<see cref="CVariableOwner" />を指定します。
        /// </param>
        /// <param name="privateMembers">
        /// 行動状態管理に使用するstate-local変数。
        /// 設定されていない場合は空になります。
        /// </param>
        public override void setup( CVariableOwner entity, object privateMembers ) {
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // This AI runs on behalf of the enemy that owns it. The pattern slot is taken from
            // that enemy.
            CEntity pEntity = EBossAI.pattern.getEntity( enemy );
            // The pattern slot is moved to reserved and committed at once. The old pattern is
            // ended now, before the next state is queued.
            pEntity.nextState = CAIList.reserved;
            pEntity.commitNextState( false );
            // The talk-end state is queued only after the reserved switch, so the commit above
            // cannot consume it.
            pEntity.nextState = state.chr.enemy.move.boss.marisa.Attack.CAIMarisaTalkEnd.instance;
            // The talk-end state takes over after a 120-frame delay.
            pEntity.delayChangeState = 120;
            // The timer must be set to 30 before it is started.
            CGauge.instance.timer = 30;
            CGauge.instance.startTimer();
        }

        /// <summary>
        /// この状態の影響下にあるフレームごとの一連の更新処理が行われます。
        /// </summary>
        /// <param name="entity">
        /// 行動の実装を持つ<see cref="CVariableOwner" />。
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
        /// 行動の実装を持つ<see cref="CVariableOwner" />。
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
        /// 行動の実装を持つ<see cref="CVariableOwner" />を指定します。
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
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // ボム回収。
            CItemManager.instance.create( enemy.position, 32 );
            // リング回収、想定死亡スコア分。
            const int upper = ( 1 + 8 );
            Vector2 addRing = new Vector2( 0, 10 );
            // The radius is 10 × 5 = 50 units, with i = 0 at position + (0, 50).
            float v = 5.0f;
            float roll = ( MathHelper.Pi * 2 / upper );
            for( int i = 0; i < upper; i++ ) {
                Vector2 qRet = Vector2.Transform( addRing, Quaternion.CreateFromAxisAngle( Vector3.UnitZ, roll * i ) );
                Vector2 addMove = qRet * v;
                // Each ring item uses argument 24.
                CItemManager.instance.create( enemy.position + addMove, 24 );
            }
        }
    }
}
