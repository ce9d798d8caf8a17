using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit {
    /// <summary>
    /// 影を管理する影の行動クラスです。
    /// </summary>
    internal sealed class CAIShadow : CStateShadowBase {

        /// <summary>
        /// <see cref="CAIShadow" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly CAIShadow instance = new CAIShadow();

        /// <summary>
        /// 回転するクォータニオンを取得します。
        /// </summary>
        public readonly Quaternion rotate
            = Quaternion.CreateFromAxisAngle( Vector3.UnitZ, MathHelper.Pi * 0.1f );

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        private CAIShadow() {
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
        public override void setup( CEnemy entity, object privateMembers ) {
            // Base setup runs first so the settings below override anything it assigns.
            base.setup( entity, privateMembers );
            // The AI list is resized to two slots before slot 0 is given its state.
            entity.aiList.Count = 2;
            // Slot 0 follows the orbit. This assumes the resized list holds a non-null entity at
            // index 0.
            entity.aiList[ 0 ].nextState = OrbitFollow.instance;
            entity.overAndKill = false;
            ( ( CShadow )entity ).variable = true;
        }
    }
}
