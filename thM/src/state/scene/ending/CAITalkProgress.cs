/*
 * Plays the ending dialogue. setup picks the ending data for the current player type and extra
 * flag, loads that data's font and background, and starts a background fade on its own AI entity.
 * update shows each line for its interval in turn. The scene ends when the fade AI's state is
 * empty, not when the lines run out. draw shows the tinted background and the current line.
 */
namespace brarozo.thM.state.scene.ending
{
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.scene.ending.ai;
using CEndingData = brarozo.thM.CPD.talk.CEndingData;

/// <summary>
/// エンディングの会話進行時の AI です。
/// </summary>
internal sealed class CAITalkProgress : CState<CEntity, object>
{
    /// <summary>
    /// 会話進行状態。
    /// </summary>
    public static readonly IState<CEntity, object> instance = new CAITalkProgress();

    /// <summary>
    /// 背景の色 (フェード AI が設定します)。
    /// </summary>
    public Color color;

    /// <summary>
    /// 背景のフェードを行う AI。
    /// </summary>
    private readonly CEntity ai;

    /// <summary>
    /// 再生中のエンディング データ。
    /// </summary>
    private CEndingData data;

    /// <summary>
    /// 会話のフォント。
    /// </summary>
    private SpriteFont font;

    /// <summary>
    /// 背景画像。
    /// </summary>
    private Texture2D background;

    /// <summary>
    /// 表示中のセリフ番号。
    /// </summary>
    private int index;

    /// <summary>
    /// 次のセリフへ進むフレーム。
    /// </summary>
    private int limit;

    /// <summary>
    /// 会話を全て表示し終えたかどうかを取得します。
    /// </summary>
    public bool terminalNext
    {
        // This property reads data, so it is only valid after setup has run.
        get { return index >= data.talk.Length; }
    }

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CAITalkProgress()
    {
        // The fade AI is given this state as its private members.
        ai = new CEntity(null, this);
    }

    /// <summary>
    /// 自機とエキストラかどうかに応じたエンディングを選びます。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CEntity entity, object privateMembers)
    {
        bool extra = CVolatileData.difficulty.extra();
        // Any player type other than the two named ones falls to the default ending pair.
        switch(CPlayer.instance.type)
        {
        case EPlayer.cirnoSuwako:
            data = extra ? CONTENT.ending_CirnoSuwako_Ex : CONTENT.ending_CirnoSuwako;
            break;
        case EPlayer.nitoriMomiji:
            data = extra ? CONTENT.ending_NitoriMomiji_Ex : CONTENT.ending_NitoriMomiji;
            break;
        default:
            data = extra ? CONTENT.ending_MokouKeine_Ex : CONTENT.ending_MokouKeine;
            break;
        }
        font = (SpriteFont)(CCache<SpriteFont>)CONTENT.find(data.font);
        background = (Texture2D)(CCache<Texture2D>)CONTENT.find(data.background);
        entity.resetCounter();
        index = -1;
        limit = 0;
        color = Color.Black;
        // Color starts black before the fade AI is set to fade in.
        ai.nextState = CAIFadeIn.instance;
    }

    /// <summary>
    /// セリフを間隔ごとに進め、背景のフェードが終わったら終了します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CEntity entity, object privateMembers, GameTime gameTime)
    {
        if(!terminalNext && entity.counter >= limit && ++index < data.talk.Length)
        {
            limit += data.talk[index].interval;
        }
        // Disposal waits for the fade AI, so the last line can disappear before the scene itself
        // ends.
        ai.update(gameTime);
        if(ai.emptyState)
        {
            entity.Dispose();
        }
    }

    /// <summary>
    /// 背景と表示中のセリフを描画します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void draw(CEntity entity, object privateMembers, GameTime gameTime)
    {
        // The background is stretched over the full 640 by 480 area and tinted by color.
        CGame.sprite.add(background, new Rectangle(0, 0, 640, 480), background.Bounds,
            color, ELayer.background.getLayer(), SpriteBlendMode.AlphaBlend);
        // No line is drawn before the first update or after the last line.
        if(index >= 0 && !terminalNext)
        {
            CEndingData.STalkInfo talk = data.talk[index];
            CGame.sprite.add(font, talk.text, new Vector2(32, 400), talk.color, 0, Vector2.Zero,
                Vector2.One, SpriteEffects.None, ELayer.windowInfomation.getLayer(), SpriteBlendMode.AlphaBlend);
        }
    }
}
}
