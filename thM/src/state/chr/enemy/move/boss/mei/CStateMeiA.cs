/*
 * A boss state whose base receives 13000, 1000 and a source rectangle, and which supplies its mode
 * states in order: a free-fall state first, then the state named CAIMeiA1S.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.mei {
    /// <summary>
    /// めぇずの動作状態を管理するクラスです。
    /// </summary>
    internal sealed class CStateMeiA : CStateBossBase {

        /// <summary>
        /// <see cref="CStateMeiA" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> instance
            = new CStateMeiA();

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CStateMeiA() : base( 13000, 1000, new Rectangle( 0, 16, 146, 14 ) ) {
            // 何もしないかヌル参照を指定してください。
        }

        /// <summary>
        /// 移動モードの状態を取得します。
        /// </summary>
        protected override IState[] mode {
            // Each read builds a new array, so a caller can't alter a shared list through it.
            get {
                return new IState[] { CAIMeiFreeFall.instance, CAIMeiA1S.instance };
            }
        }
    }
}
