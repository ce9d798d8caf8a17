/*
 * Provides the mei spell background on top of CAISpellBGBase with a 50 limit, which is 3000
 * counts. setup spawns the mei cut-in before the base setup runs. draw tiles a scrolling
 * background texture vertically and then lets the base draw the seal and bonus readout.
 */
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.mei;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.CPD.animationsprite;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
    /// <summary>
    /// スペルカード背景演出 AI
    /// </summary>
    internal sealed class CAISpellBG : CAISpellBGBase
    {
        /// <summary>
        /// <see cref="CAISpellBG"/> と等価のデリゲートです。
        /// </summary>
        public static readonly CAISpellBGBase instance = new CAISpellBG();

        /// <summary>
        /// Background texture scrolled in draw.
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CAISpellBG() : base(50)
        {
            // The base has already built the sprite manager and bonus font before this line runs.
            texture = CONTENT.texSpellBGMei;
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The cut-in is created before the base setup, which resets the counter and starts the
            // gauge.
            CGizmoManager.instance.create(CStateCutIn.mei, Vector2.Zero);
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// 画面描画処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // The 1024 texture scaled by 0.625 is 640 tall, so scrolling 2 per count modulo 640
            // loops every 320 counts. At counter 100 the first copy is at y 200.
            Vector2 draw1 = new Vector2(CFrame.instance.centerV2.X,
                entity.counter * 2 % 640);
            // The second copy sits one tile (640) above the first and covers the gap; at counter
            // 100 it is at y -440.
            Vector2 draw2 = new Vector2(draw1.X, draw1.Y - 640);
            sprite.add(texture, draw1,
                EAlign.center, EAlign.top, new Rectangle(0, 0, 1024, 1024), Color.White, 0,
                new Vector2(.625f), SpriteEffects.None,
                ELayer.background.getLayer(), SpriteBlendMode.AlphaBlend);
            sprite.add(texture, draw2,
                EAlign.center, EAlign.top, new Rectangle(0, 0, 1024, 1024), Color.White, 0,
                new Vector2(.625f), SpriteEffects.None,
                ELayer.background.getLayer(), SpriteBlendMode.AlphaBlend);
            // The base draws after the two tiles, adding the seal and bonus text.
            base.draw(entity, privateMembers, gameTime);
        }
    }
}
