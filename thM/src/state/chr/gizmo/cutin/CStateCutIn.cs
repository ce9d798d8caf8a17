/*
 * Flyweight cut-in states that each draw one rectangle of a cut-in texture twice, with separate
 * positions and alpha values, on either the player or the enemy cut-in layer. Each instance owns
 * an inner CEntity whose state machine starts at CStateCutInSlide and runs against this object's
 * public position, alpha and scale fields. The character's update steps that inner entity and
 * disposes the character once the inner state becomes empty. The animation fields belong to the
 * static instance rather than to the character, so any characters showing the same cut-in share
 * them.
 */
namespace brarozo.thM.state.chr.gizmo.cutin
{
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

/// <summary>
/// カットイン画像状態。
/// </summary>
internal sealed class CStateCutIn : CState<CCharacter, object>
{
    /// <summary>
    /// カットイン -  チルノ＆神奈子。
    /// </summary>
    public static readonly IState<CCharacter, object> cirno = new CStateCutIn(
        data.CONTENT.texCutinSpellCirnoSuwako,
        new Rectangle(0, 2, 680, 508),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  神奈子＆諏訪子。
    /// </summary>
    public static readonly IState<CCharacter, object> suwako = new CStateCutIn(
        data.CONTENT.texCutinSpellCirnoSuwako,
        new Rectangle(0, 514, 672, 508),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  にとり＆もみじ。
    /// </summary>
    public static readonly IState<CCharacter, object> nitori = new CStateCutIn(
        data.CONTENT.texCutinSpellNitoriMomiji,
        new Rectangle(0, 0, 600, 510),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  にとみじ。
    /// </summary>
    public static readonly IState<CCharacter, object> momiji = new CStateCutIn(
        data.CONTENT.texCutinSpellNitoriMomiji,
        new Rectangle(0, 514, 602, 508),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  慧音。
    /// </summary>
    public static readonly IState<CCharacter, object> keine = new CStateCutIn(
        data.CONTENT.texCutinSpellKeine,
        new Rectangle(0, 496, 500, 528),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  妹紅。
    /// </summary>
    public static readonly IState<CCharacter, object> mokou = new CStateCutIn(
        data.CONTENT.texCutinSpellMokou,
        new Rectangle(0, 436, 822, 588),
        ELayer.cutInPlayer,
        0);

    /// <summary>
    /// カットイン -  魔理沙＆命。
    /// </summary>
    public static readonly IState<CCharacter, object> marisa = new CStateCutIn(
        data.CONTENT.texCutinSpellMarisaMei,
        new Rectangle(0, 2, 814, 508),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  命＆アリス。
    /// </summary>
    public static readonly IState<CCharacter, object> mei = new CStateCutIn(
        data.CONTENT.texCutinSpellMarisaMei,
        new Rectangle(0, 514, 814, 508),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  ミシャグジ＆玄爺。
    /// </summary>
    public static readonly IState<CCharacter, object> orochi = new CStateCutIn(
        data.CONTENT.texCutinSpellOrochiGenya,
        new Rectangle(0, 2, 610, 508),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  大蛇。
    /// </summary>
    public static readonly IState<CCharacter, object> oral = new CStateCutIn(
        data.CONTENT.texCutinSpellOral,
        new Rectangle(0, 468, 644, 556),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  珊瑚。
    /// </summary>
    public static readonly IState<CCharacter, object> coral = new CStateCutIn(
        data.CONTENT.texCutinSpellCoral,
        new Rectangle(0, 460, 580, 562),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  玄爺。
    /// </summary>
    public static readonly IState<CCharacter, object> genya = new CStateCutIn(
        data.CONTENT.texCutinSpellOrochiGenya,
        new Rectangle(0, 514, 610, 508),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  豊姫。
    /// </summary>
    public static readonly IState<CCharacter, object> hyuga = new CStateCutIn(
        data.CONTENT.texCutinSpellHyuga,
        new Rectangle(0, 294, 1024, 730),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// カットイン -  穣子。
    /// </summary>
    public static readonly IState<CCharacter, object> hinode = new CStateCutIn(
        data.CONTENT.texCutinSpellHinode,
        new Rectangle(0, 476, 646, 548),
        ELayer.cutInEnemy,
        1);

    /// <summary>
    /// テクスチャ。
    /// </summary>
    private readonly Texture2D texture = null;

    /// <summary>
    /// テクスチャ矩形。
    /// </summary>
    private readonly Rectangle srcRect = default(Rectangle);

    /// <summary>
    /// レイヤ。
    /// </summary>
    private readonly float layer = 0;

    /// <summary>
    /// スプライトエンジン。
    /// </summary>
    private readonly CSpriteManager sprite = CGame.sprite;

    /// <summary>
    /// 内部ステート。
    /// </summary>
    private readonly CEntity ai = null;

    /// <summary>
    /// 座標。
    /// </summary>
    public readonly Vector2[] position = new Vector2[2];

    /// <summary>
    /// 透過度。
    /// </summary>
    public readonly float[] alpha = new float[2] { 0, 0 };

    /// <summary>
    /// 拡大率。
    /// </summary>
    public Vector2 scale = Vector2.One;

    /// <summary>
    /// updown 移動方向。
    /// </summary>
    public readonly int direction = 0;

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="texture">テクスチャ。</param>
    /// <param name="srcRect">テクスチャ矩形。</param>
    private CStateCutIn(Texture2D texture, Rectangle srcRect, ELayer layer, int direction)
    {
        // The texture, source rectangle and layer fixed here are shared by every showing of this
        // cut-in.
        this.texture = texture;
        this.srcRect = srcRect;
        // The layer enum is turned into a float depth once, and draw adds the character's layerGap
        // to it each frame.
        this.layer = layer.getLayer();
        // In the instances above, direction is 0 for every player-layer cut-in and 1 for every
        // enemy-layer one.
        this.direction = direction;
        // Created once per cut-in instance with this object as its second argument, and reused on
        // each showing because setup only assigns it a new state.
        this.ai = new CEntity(null, this);
    }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CCharacter entity, object privateMembers)
    {
        // Assigning nextState restarts the inner animation from the slide state every time the
        // cut-in is shown.
        this.ai.nextState = CStateCutInSlide.instance;
        entity.resetCounter();
    }

    /// <summary>
    /// このエンティティを更新します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CCharacter entity, object privateMembers, GameTime gameTime)
    {
        // The inner entity is stepped first so the emptiness check below sees the state left by
        // this frame.
        this.ai.update(gameTime);
        // Once the inner state machine has run out of states, the character is disposed, which
        // ends the cut-in.
        if(this.ai.currentState == CState.empty)
        {
            entity.Dispose();
        }
    }

    /// <summary>
    /// このエンティティを描画します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void draw(CCharacter entity, object privateMembers, GameTime gameTime)
    {
        // The inner entity draws before the two sprites, which then use whatever position, alpha
        // and scale it has just set.
        this.ai.draw(gameTime);
        float layer = this.layer + entity.layerGap;
        // First copy: anchored centre-bottom at position[0], fixed scale 0.625, faded by alpha[0].
        this.sprite.add(this.texture, this.position[0],
            EAlign.CENTER, EAlign.BOTTOM,
            this.srcRect,
            new Color(Color.White, this.alpha[0]),
            0, new Vector2(0.625f), SpriteEffects.None,
            layer, SpriteBlendMode.AlphaBlend);
        // Second copy: anchored centre-top at position[1], scaled by the public scale field, faded
        // by alpha[1], and submitted at a slightly smaller layer depth than the first.
        this.sprite.add(this.texture, this.position[1],
            EAlign.CENTER, EAlign.TOP,
            this.srcRect,
            new Color(Color.White, this.alpha[1]),
            0, this.scale, SpriteEffects.None,
            layer - 0.009090909f, SpriteBlendMode.AlphaBlend);
    }

    /// <summary>
    /// teardown 時に呼ばれるメソッドです。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="nextState">次に呼び出す状態。</param>
    public override void teardown(CCharacter entity, object privateMembers, IState nextState)
    {
        // Teardown releases the inner entity that this shared instance owns.
        this.ai.Dispose();
    }
}
}
