/*
 * Main per-frame state for a laser. Update disposes the laser when its life is used up. It also
 * disposes it when overAndKill is set and its head, its position and their midpoint all lie
 * outside the field rectangle. It then advances the laser's task manager and each task in its task
 * array, and draw renders them in the same order. The field rectangle, sprite manager and texture
 * are read once when the singleton is built. drawBoundingBox is compiled only in DEBUG builds and
 * shades the box spanning head and position.
 */
using System;
using System.Diagnostics;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.laser
{
    /// <summary>
    /// レーザーの本体。レーザー状態。
    /// </summary>
    sealed class CStateLaser : CState<CLaser, object>
    {
        public static readonly IState<CLaser, object>
            instance = new CStateLaser();
        /// <summary>
        /// Rectangle is a struct, so this is a copy taken at construction; later changes to the
        /// frame's field area are not seen here.
        /// </summary>
        private readonly Rectangle fieldArea;
        private readonly CSpriteManager sprite;
        private readonly Texture2D texture;

        CStateLaser()
        {
            this.fieldArea = CFrame.instance.fieldArea;
            this.sprite = CGame.sprite;
            this.texture = CONTENT.texFrame;
        }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CLaser entity, object privateMembers)
        {
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CLaser entity, object privateMembers,
            GameTime gameTime)
        {
            // Execution continues after Dispose, so the off-field check and the task updates below
            // still run on this frame.
            if (entity.life <= 0) entity.Dispose();
            Vector2 p = entity.position, h = entity.head;
            // The midpoint is tested as well so that a laser crossing the field with both ends
            // outside survives. With a field spanning x 0 to 400, head x -10 and position x 500
            // give a midpoint at x 245, which is inside, so the laser is kept.
            if (entity.overAndKill
            && !fieldArea.Contains((int)h.X, (int)h.Y)
            && !fieldArea.Contains((int)p.X, (int)p.Y))
            {
                Vector2 c = Vector2.Lerp(h, p, 0.5f);
                if (!fieldArea.Contains((int)c.X, (int)c.Y))
                    entity.Dispose();
            }
            // The task manager runs first. The task array then runs from its last index down to 0.
            entity.taskManager.update(gameTime);
            for (int i = entity.tasks.Length; --i >= 0; )
                entity.tasks[i].update(gameTime);
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CLaser entity, object privateMembers, 
            GameTime gameTime)
        {
            // Draws in the same order as update: the manager first, then the tasks from last to
            // first.
            entity.taskManager.draw(gameTime);
            for (int i = entity.tasks.Length; --i >= 0; )
                entity.tasks[i].draw(gameTime);
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CLaser entity, object privateMembers, IState nextState)
        {
        }

        /// <summary>
        /// 外接矩形を描画します。
        /// リリース時は処理が除去されます。
        /// </summary>
        /// <param name="entity">描画するエンティティ。</param>
        [Conditional("DEBUG")]
        public void drawBoundingBox(CLaser entity)
        {
            // Builds an axis-aligned box from the smaller and larger corners. For head (10,50) and
            // position (30,20) it gives origin (10,20) and size (20,30), which is stretched over a
            // 32x32 texture cell in half-transparent black.
            Vector2 h = entity.head, p = entity.position,
                xy = Vector2.Min(h, p),
                size = Vector2.Max(h, p) - xy;
            Rectangle bounding = new Rectangle((int)xy.X, (int)xy.Y, (int)size.X, (int)size.Y);
            sprite.add(texture, bounding,
                new Rectangle(128, 980, 32, 32),
                new Color(Color.Black, 0.5f), ELayer.fieldAdd.getLayer(),
                SpriteBlendMode.AlphaBlend);
        }
    }
}
