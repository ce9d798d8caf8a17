/*
 * Draws an animated loading screen over a content loader and hands the actual loading work to the
 * shared loader state in the nineball library. setup collects every public field of CONTENT as an
 * ICache into the loader's target list, then delegates. update eases in the label's scale and the
 * bars' opacity, pulses the label's opacity, then delegates. draw queues the label and two bars
 * with additive blending before delegating. The animation values live on the single shared
 * instance and are recomputed from the entity's counter each frame.
 */
#region

using System;
using System.Collections.Generic;
using System.Reflection;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion // using

namespace brarozo.thM.state.manager
{
    /// <summary>
    /// <see cref="CContentLoader"/> 派生型第 1 ステートを表す静的クラスです。
    /// </summary>
    internal sealed class CStateContentLoader : CState<CContentLoader, CContentLoader.CPrivateMembers>
    {
        #region 定数
        
        /// <summary>
        /// 間隔 (f) です。
        /// </summary>
        private const int INTERVAL = 12;

        #endregion // 定数

        #region 変数

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CContentLoader, CContentLoader.CPrivateMembers>
            instance = new CStateContentLoader();

        /// <summary>
        /// 処理を委譲する定義済みのインスタンスです。
        /// </summary>
        private readonly IState<CContentLoader, CContentLoader.CPrivateMembers>
            adaptee = nineball.state.manager.CStateContentLoader.instance;

        /// <summary>
        /// Loading のテクスチャを取得・設定します。
        /// </summary>
        private Texture2D texture;

        /// <summary>
        /// このエンティティのレイヤ値を取得します。
        /// </summary>
        private readonly float layer = ELayer.frameInfomation.getLayer();

        /// <summary>
        /// スケールを取得・設定します。
        /// </summary>
        private Vector2 scale = Vector2.Zero;

        /// <summary>
        /// 色を取得・設定します。
        /// </summary>
        private Color color = new Color(Color.White, 255);

        /// <summary>
        /// バーの色を取得設定します。
        /// </summary>
        private Color barColor = new Color(Color.White, 255);

        #endregion

        #region コンストラクタ

        /// <summary>
        /// <see cref="CStateContentLoader"/> クラスのインスタンスを初期化します。
        /// </summary>
        private CStateContentLoader()
        {
        }

        #endregion // コンストラクタ

        #region メソッド

        /// <summary>
        /// エンティティの初期化時に１度だけ実行されます。
        /// </summary>
        /// <param name="entity">ステートを実行するエンティティ。</param>
        /// <param name="privateMembers">ステート情報を格納したプライベートメンバ。</param>
        public override void setup(CContentLoader entity, CContentLoader.CPrivateMembers privateMembers)
        {
            // Each public field of CONTENT must be static and hold an ICache: GetValue(null) reads
            // a static value, and the cast throws on anything else.
            FieldInfo[] fields = typeof(CONTENT).GetFields();
            List<ICache> listCache = new List<ICache>(fields.Length);
            // Walks the reflected fields from last to first, so the list holds them in reverse of
            // the order GetFields returned.
            for (int i = fields.Length - 1; i >= 0; i--)
                listCache.Add(((ICache)fields[i].GetValue(null)));
            // Label and bars are all cut from this one loading texture by source rectangle in
            // draw.
            texture = CONTENT.texLoading;
            // The target list and the counter reset are both in place before the delegated setup
            // runs.
            entity.setTarget(listCache);
            entity.resetCounter();
            // Loading itself is driven by the library state; this class only adds the visuals
            // around it.
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 演算を行います。
        /// </summary>
        /// <param name="entity">ステートを実行するエンティティ。</param>
        /// <param name="privateMembers">ステート情報を格納したプライベートメンバ。</param>
        /// <param name="gameTime">このフレームのゲーム内時間。</param>
        public override void update(CContentLoader entity, CContentLoader.CPrivateMembers privateMembers,
            GameTime gameTime)
        {
            // After setup's resetCounter, the counter counts from 0, so every animation below
            // starts from its first value.
            int counter = entity.counter;
            if (counter <= INTERVAL)
            {
                // Over the first 12 frames the label shrinks horizontally from 2 to 1 while
                // growing vertically from 0 to 1. At counter 0 the drawn scale is (1.25, 0), which
                // has no height; from counter 12 on, scale stays at (1, 1).
                scale.X = CInterpolate.lerpClampOutQuad(2f, 1f, counter, INTERVAL);
                scale.Y = CInterpolate.lerpClampOutQuad(0f, 1f, counter, INTERVAL);
            }
            // The bars fade in from transparent to opaque over 36 frames and then stay at alpha
            // 255.
            if (counter <= 36) barColor.A = (byte)CInterpolate.lerpClampOutQuad(0f, 255f, counter, 36);
            // The sine term ranges from −1 to 1, so alpha pulses between 0.5×255 (127) and 255. At
            // counter 0 it is 0.75×255, stored as 191. A full cycle takes about 31 frames (2π /
            // 0.2).
            color.A = (byte)((Math.Sin(counter * 0.2f) * 0.25 + 0.75) * 255);
            adaptee.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 描画を行います。
        /// </summary>
        /// <param name="entity">ステートを実行するエンティティ。</param>
        /// <param name="privateMembers">ステート情報を格納したプライベートメンバ。</param>
        /// <param name="gameTime">このフレームのゲーム内時間。</param>
        public override void draw(CContentLoader entity, CContentLoader.CPrivateMembers privateMembers, GameTime gameTime)
        {
            CSpriteManager sprite = CGame.sprite;
            // The label is a 236×32 region centered at (540, 462). Its animated scale is
            // multiplied by 0.625, the same factor the bars use.
            sprite.add(texture, new Vector2(540, 462), EAlign.center, EAlign.center,
                new Rectangle(0, 836, 236, 32), color, 0f, scale * 0.625f, SpriteEffects.None, layer,
                SpriteBlendMode.Additive);
            // The top bar is a 1024×62 strip anchored at its top-left corner at the origin. At
            // 0.625 scale it covers 640×38.75 pixels.
            sprite.add(texture, new Vector2(0, 0f), EAlign.origin,
                EAlign.origin, new Rectangle(0, 770, 1024, 62), barColor, 0f, new Vector2(0.625f),
                SpriteEffects.None, layer - 0.01f, SpriteBlendMode.Additive);
            // The same strip is aligned by its bottom edge to y = 481, so it sits along the bottom
            // of the screen. Both bars use a layer 0.01 below the label's.
            sprite.add(texture, new Vector2(0, 481f), EAlign.origin,
                EAlign.end, new Rectangle(0, 770, 1024, 62), barColor, 0, new Vector2(0.625f), SpriteEffects.None,
                layer - 0.01f, SpriteBlendMode.Additive);
            // Delegated drawing comes after this state's sprites are queued.
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// エンティティの消去時に１度だけ実行されます。
        /// </summary>
        /// <param name="entity">ステートを実行するエンティティ。</param>
        /// <param name="privateMembers">ステート情報を格納したプライベートメンバ。</param>
        /// <param name="nextState">次のステートへの移行を指定します。</param>
        public override void teardown(CContentLoader entity, CContentLoader.CPrivateMembers privateMembers,
            IState nextState)
        {
            // No loading-screen resources are released here; the texture comes from CONTENT and
            // the animation fields are overwritten on the next setup and update.
            adaptee.teardown(entity, privateMembers, nextState);
        }

        #endregion // メソッド
    }
}
