using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace brarozo.thM.state.chr.laser
{
    /// <summary>
    /// レーザー：描画
    /// </summary>
    internal sealed partial class CStateGraphics : CState<CEntity, CLaser>
    {
        /// <summary>
        /// 画像表示範囲
        /// </summary>
        private readonly Rectangle rect;

        /// <summary>
        /// テクスチャ デバイス
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        /// スプライト デバイス
        /// </summary>
        private readonly CSpriteManager sprite = CGame.sprite;

        /// <summary>
        /// 表示レイヤー
        /// </summary>
        private readonly float layer = ELayer.fieldAdd.getLayer();

        /// <summary>
        /// 外部から生成不可能なprivateコンストラクタ。
        /// </summary>
        /// <param name="texture">テクスチャ デバイス</param>
        /// <param name="rect">画像表示範囲</param>
        private CStateGraphics(Texture2D texture, Rectangle rect)
        {
            this.texture = texture;
            this.rect = rect;
        }

        /// <summary>
        /// 指定インスタンスが保有するメンバ変数を初期化します。
        /// </summary>
        /// <param name="entity">このstateを設定しているCEntity派生インスタンス</param>
        /// <param name="privateMembers">このstate持ち主</param>
        public override void setup(CEntity entity, CLaser privateMembers)
        {
        }

        /// <summary>
        /// 指定インスタンスが保有するメンバ変数を使い、
        /// 描画以外の実処理を行います。
        /// </summary>
        /// <param name="entity">このstateを設定しているCEntity派生インスタンス</param>
        /// <param name="privateMembers">このstate持ち主</param>
        /// <param name="gameTime">ゲーム進行時間</param>
        public override void update(CEntity entity, CLaser privateMembers,
            GameTime gameTime)
        {
        }

        /// <summary>
        /// 指定インスタンスが保有するメンバ変数を使い、
        /// 描画を行います。
        /// </summary>
        /// <param name="entity">このstateを設定しているCEntity派生インスタンス</param>
        /// <param name="privateMembers">このstate持ち主</param>
        /// <param name="gameTime">ゲーム進行時間</param>
        public override void draw(CEntity entity, CLaser privateMembers, GameTime gameTime)
        {
            // Until counter passes delay (equal still counts as not passed), the laser is drawn 2
            // pixels wide and scale.X is ignored; after that it takes its full width.
            float width = privateMembers.counter > privateMembers.delay ? privateMembers.scale.X : 2.0f;
            // Dividing by the source rectangle turns pixel sizes into scale factors: a
            // 16-pixel-wide rect drawn 2 wide gives 0.125. The rect must have non-zero width and
            // height.
            Vector2 scale = new Vector2(width / rect.Width, privateMembers.scale.Y / rect.Height);
            // Anchored at the horizontal center and top edge of position, so the beam is centered
            // on its line and starts at position. It is drawn with additive blending on the
            // fieldAdd layer.
            sprite.add(texture, privateMembers.position, EAlign.x_center, EAlign.y_top,
                rect, privateMembers.color, privateMembers.angle, scale, SpriteEffects.None, layer,
                SpriteBlendMode.Additive);
        }

        /// <summary>
        /// 指定インスタンスが保有するメンバ変数を解放します。
        /// </summary>
        /// <param name="entity">このstateを設定しているCEntity派生インスタンス</param>
        /// <param name="privateMembers">このstate持ち主</param>
        /// <param name="nextState">引き継ぎ先の次state</param>
        public override void teardown(CEntity entity, CLaser privateMembers, IState nextState)
        {
        }
    }
}
