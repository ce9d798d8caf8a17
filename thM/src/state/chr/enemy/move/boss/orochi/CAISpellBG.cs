/*
 * Shows a spell-card background whose base is built with 50. Setup spawns an orochi cut-in gizmo
 * at the origin before the base setup runs. Each draw queues the whole background texture centred
 * on the frame, additive-blended on the background layer and slowly turning with the state
 * counter, and then calls the base draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi {
    /// <summary>
    /// 大蛇戦スペルカード開始時の背景です。
    /// </summary>
    internal sealed class CAISpellBG : CAISpellBGBase {

        /// <summary>
        /// <see cref="CAISpellBG" />クラスの新しいインスタンスを取得します。
        /// </summary>
        public static readonly CAISpellBGBase instance
            = new CAISpellBG();

        /// <summary>
        /// 背景に表示するテクスチャを取得します。
        /// </summary>
        private readonly Texture2D texture = CONTENT.texSpellBGOrochi;

        /// <summary>
        /// 本クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CAISpellBG() : base( 50 ) {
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
            // A cut-in gizmo is created each time this state is entered, before the base setup
            // runs.
            CGizmoManager.instance.create( state.chr.gizmo.cutin.CStateCutIn.orochi, Vector2.Zero );
            base.setup( entity, privateMembers );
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
            // The rotation is -counter * 0.005 radians, so at counter 200 it is -1.0 radian, about
            // 57 degrees. The 0.625 scale draws the texture at five-eighths of its size.
            sprite.add( texture, CFrame.instance.centerV2, EAlign.Center, EAlign.Center,
                new Rectangle( 0, 0, texture.Width, texture.Height ), Color.White,
                -entity.counter * 0.005f, new Vector2( 0.625f ), SpriteEffects.None, ELayer.background.getLayer(),
                SpriteBlendMode.Additive );
            // The base draw is called only after this texture has been queued.
            base.draw( entity, privateMembers, gameTime );
        }
    }
}
