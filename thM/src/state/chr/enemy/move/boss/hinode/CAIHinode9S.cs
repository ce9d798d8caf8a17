/*
 * Declares a spell card whose base receives 2000000, 0.0f, a spell-card text texture and a source
 * rectangle, and which names the background and first-attack states it starts. When the state is
 * left, it runs the base teardown and then creates items around the enemy's home position: one
 * with argument 64, then nine with argument 48 spaced evenly on a circle.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
    /// <summary>
    /// ボスモード終了時のスペルカード宣言処理のクラスです。
    /// </summary>
    [CSpellCard]
    internal sealed class CAIHinode9S : CStateSpellModeBase {

        /// <summary>
        /// <see cref="CAIHinode9S" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CAIHinode9S();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAIHinode9S() : base( 2000000, 0.0f,
            CONTENT.texTextSpellCard2, new Rectangle( 0, 864, 394, 48 ) ) {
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
                return ai9.CAIHinodeGunPortBarrage.instance;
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
            // The base teardown runs first, and the item drops below are added after it.
            base.teardown( entity, privateMembers, nextState );
            CEnemy enemy = ( CEnemy )entity.owner;
            // The items are placed around homePosition, not around the enemy's current position.
            Vector2 position = enemy.homePosition;
            CItemManager.instance.create( position, 64 );
            // リング回収、想定死亡スコア分。
            const int upper = ( 1 + 8 );
            Vector2 addRing = new Vector2( 0, 10 );
            const float v = 7.0f;
            // roll is 2π/9, so the nine ring items sit 40 degrees apart, and item 0 lies along +Y.
            float roll = ( MathHelper.Pi * 2 / upper );
            for( int i = 0; i < upper; i++ ) {
                // Rotating (0, 10) about Z by 40 degrees gives about (-6.43, 7.66).
                Vector2 qRet = Vector2.Transform( addRing, Quaternion.CreateFromAxisAngle( Vector3.UnitZ, roll * i ) );
                // Scaling by 7 puts that item about (-45.0, 53.6) from home, so every ring item is
                // 70 units out.
                Vector2 addMove = qRet * v;
                CItemManager.instance.create( position + addMove, 48 );
            }
        }
    }
}
