/*
 * Declares a spell card whose base receives 2500000, 7.0f, a spell-card text texture and a source
 * rectangle. It names the body's CoralMoveState as the first attack. On leaving, it runs the base
 * teardown and then creates one item with argument 8.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral {
    /// <summary>
    /// ボスモード終了時のスペルカード宣言処理のクラスです。
    /// </summary>
    [CSpellCard]
    internal sealed class CAICoralB1S : CStateSpellModeBase {

        /// <summary>
        /// <see cref="CAICoralB1S" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CAICoralB1S();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAICoralB1S() : base( 2500000, 7.0f,
            CONTENT.texTextSpellCard1, new Rectangle( 0, 672, 436, 46 ) ) {
        }

        /// <summary>
        /// スペルカード背景状態を取得します。
        /// </summary>
        protected override IState stateSpellBG {
            get {
                return CAISpellBG.instance;
            }
        }

        /// <summary>
        /// 最初の攻撃用行動処理を取得します。
        /// </summary>
        protected override IState stateFirstBullet {
            get {
                // This state moves the body to the top centre of the field and sends any child
                // into its own move state. After 60 frames it hands SummonShadowsState to the
                // user01 slot.
                return AimedPattern.CoralMoveState.coral;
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
            base.teardown( entity, privateMembers, nextState );
            // The drop uses the enemy's position at the moment the state ends, not its home
            // position.
            Vector2 position = ( ( CEnemy )entity.owner ).position;
            CItemManager.instance.create( position, 8 );
        }
    }
}
