/*
 * Draws a shot as a fixed, centred sprite and leaves its motion alone. The constructor fixes the
 * texture, the alpha tint, the blend mode, the hit size and a depth adjusted by sprite area. setup
 * runs once per entity: it copies the hit size onto the shot and, for non-directional shots, swaps
 * in convertToAngleNOOP. Each frame, draw queues the sprite through the shared sprite manager,
 * with rotation taken from the directivity delegate. update and teardown do nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.shot.anime
{
    /// <summary>
    /// 静止した弾の自機キャラクター状態クラスです。
    /// </summary>
    /// <since>2010/08/13</since>
    internal sealed partial class CStateStatic :
        brarozo.nineball.state.CState
            <brarozo.nineball.entity.CEntity, brarozo.thM.entity.game.flyweight.chr.CShot>
    {
        /// <summary>
        /// スプライト管理用インスタンスです。
        /// </summary>
        private readonly CSpriteManager sprite = CGame.sprite;

        /// <summary>描画に使用するテクスチャです。</summary>
        private readonly Texture2D texture;

        /// <summary>描画で使用する合成方法です。</summary>
        private readonly SpriteBlendMode blend;

        /// <summary>描画で乗算する色です。</summary>
        private readonly Color color;

        /// <summary>当たり判定の大きさです。</summary>
        private readonly float hitArea;

        /// <summary>描画で使用するレイヤーです。</summary>
        private readonly float layer;

        /// <summary>描画に使用するテクスチャの描画範囲です。</summary>
        private readonly Rectangle rect;

        /// <summary>回転を計算するハンドラです。</summary>
        private readonly System.Func<CShotBase, float> getRotate;

        /// <summary>進行方向です。</summary>
        private readonly EDirectivity directivity;

        /// <summary>
        /// 初期化します。
        /// </summary>
        /// <param name="texture">描画に使用するテクスチャです。</param>
        /// <param name="directivity">進行方向です。</param>
        /// <param name="alpha">描画に乗算する不透明度です。</param>
        /// <param name="hitArea">当たり判定の大きさです。</param>
        /// <param name="layer">描画に使用するレイヤーです。</param>
        /// <param name="rect">描画に使用するテクスチャの描画範囲です。</param>
        private CStateStatic(
            brarozo.thM.data.CCache<Texture2D> texture,
            EDirectivity directivity, byte alpha, float hitArea,
            brarozo.thM.data.ELayer layer,
            Rectangle rect)
        {
            // Relies on an implicit conversion from the CCache wrapper to Texture2D.
            this.texture = texture;
            // Tints white with the given alpha, so texture colours stay as they are; for example,
            // an alpha of 128 draws the shot at about half opacity.
            color = new Color(Color.White, alpha);
            // Only the fieldAdd layer draws additively; every other layer uses alpha blending.
            blend = layer == data.ELayer.fieldAdd ?
                SpriteBlendMode.Additive : SpriteBlendMode.AlphaBlend;
            this.hitArea = hitArea;
            // Subtracts area times 0.000002 from the base depth, so shots of different sizes on
            // the same layer get distinct depths; a 32x32 rect gives 1024 * 0.000002 = 0.002048
            // below the base.
            this.layer = brarozo.thM.data.ELayerExtention.getLayer(layer) - rect.Width * rect.Height * 0.000002f;
            this.rect = rect;
            this.directivity = directivity;
            // Fetches the rotation delegate once here, so draw only invokes it.
            getRotate = directivity.getDelegate();
        }

        /// <summary>
        /// CEntityインスタンスを設定・登録したとき一度だけ実行されます。
        /// Entityのコンストラクタ直後に実行するのには向きません。
        /// </summary>
        /// <param name="entity">親となるCEntityインスタンスです。</param>
        /// <param name="privateMembers">操作対象となるユーザー定義プロパティです。</param>
        public override void setup(
            CEntity entity,
            CShot privateMembers)
        {
            // Non-directional shots get vector2Angle replaced with convertToAngleNOOP on this
            // entity's members.
            if (!directivity.isDirectivity())
            {
                privateMembers.vector2Angle = privateMembers.convertToAngleNOOP;
            }
            // Copies this state's hit size onto the shot so the shot carries it from setup on.
            privateMembers.hitArea = hitArea;
        }

        /// <summary>
        /// 状態を更新します。
        /// </summary>
        /// <param name="entity">親となるCEntityインスタンスです。</param>
        /// <param name="privateMembers">操作対象となるユーザー定義プロパティです。</param>
        /// <param name="gameTime">ゲーム全体の時間を管理するインスタンスです。</param>
        /// <despription>
        /// 何もしません。
        /// </despription>
        public override void update(CEntity entity, CShot privateMembers, GameTime gameTime)
        {
            // Position and other members are left untouched, which keeps the shot static in this
            // state.
            return;
        }

        /// <summary>
        /// 状態を描画します。
        /// </summary>
        /// <param name="entity">親となるCEntityインスタンスです。</param>
        /// <param name="privateMembers">操作対象となるユーザー定義プロパティです。</param>
        /// <param name="gameTime">ゲーム全体の時間を管理するインスタンスです。</param>
        public override void draw(CEntity entity, CShot privateMembers, GameTime gameTime)
        {
            // Centred at the shot's position with a uniform 0.9375 scale, so a 32-pixel rect draws
            // 30 pixels wide; the per-shot layerGap offsets the precomputed depth.
            sprite.add(texture, privateMembers.position,
                nineball.data.EAlign.center, nineball.data.EAlign.center, rect, color,
                getRotate(privateMembers), new Vector2(0.9375f), SpriteEffects.None,
                layer + privateMembers.layerGap, blend);
        }

        /// <summary>
        /// インスタンスを明示的に破棄を要求したとき一度だけ実行されます。
        /// CEntityインスタンスにオーバーライドされていますが、CEntityによって
        /// 自動的に実行される保証はありませんので、親側に存在する破棄予定リストから
        /// 登録解除する必要があります。
        /// </summary>
        /// <param name="entity">親となるCEntityインスタンスです。</param>
        /// <param name="privateMembers">操作対象となるユーザー定義プロパティです。</param>
        /// <param name="nextState">次に遷移する状態のインスタンスです。</param>
        public override void teardown(CEntity entity, CShot privateMembers, IState nextState)
        {
            // Holds nothing per entity, so there is nothing to release.
            return;
        }
    }
}
