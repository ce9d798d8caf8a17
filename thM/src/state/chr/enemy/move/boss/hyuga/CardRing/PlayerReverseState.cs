using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.CardRing {
    /// <summary>
    /// 発狂モードへ移行準備状態です。
    /// </summary>
    internal sealed class PlayerReverseState : CState<CVariableOwner, object> {

        /// <summary>
        /// <see cref="PlayerReverseState" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new PlayerReverseState();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private PlayerReverseState() {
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
            // Any later check of this state's counter is measured from entry.
            entity.resetCounter();
            // The player's direction becomes (-1, 1), which negates only the X component. Teardown
            // always restores Vector2.One, so the two must stay paired.
            CPlayer.instance.dir = new Vector2( -1.0f, 1.0f );
            CEnemy enemy = ( ( CEnemy )entity.owner );
            // The background entity switches to the reversed spell background.
            EBossAI.background.getEntity( enemy ).nextState = CAISpellBG.reverse;
            // The user01 slot starts the aimed round shot while this state is active. Teardown
            // parks that slot on reserved.
            EBossAI.user01.getEntity( enemy ).nextState = AimedRoundShotState.instance;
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
            // This restore runs on every exit, whatever the next state is.
            CPlayer.instance.dir = Vector2.One;
            // user01 is parked so the aimed round shot stops when this state ends.
            EBossAI.user01.getEntity( ( CEnemy )entity.owner ).nextState = CAIList.reserved;
        }
    }
}
