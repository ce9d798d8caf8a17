namespace brarozo.thM.state.scene.ending.ai
{
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;

/// <summary>
/// フェードイン時の AI です。
/// </summary>
internal sealed class CAIFadeIn : CState<CEntity, CAITalkProgress>
{
    // Static メンバ
    /// <summary>
    /// フェードイン状態。
    /// </summary>
    public static readonly IState<CEntity, CAITalkProgress> instance = new CAIFadeIn();

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CAIFadeIn()
    { }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CEntity entity, CAITalkProgress privateMembers)
    {
        // The 600-frame fade counts from entry into this state.
        entity.resetCounter();
    }

    /// <summary>
    /// このエンティティを更新します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime)
    {
        int counter = entity.counter;
        // Because this uses > rather than >=, the state runs through frame 600 and hands off on
        // frame 601. The color is still written on that last frame.
        if(counter > 600)
        {
            entity.nextState = CAIDecay.instance;
        }
        // privateMembers is the CAITalkProgress instance, so this sets the ending background to a
        // grey that grows with the counter up to 600.
        float param = CInterpolate.amountInCircClamp(counter, 600);
        privateMembers.color = new Color(param, param, param);
    }

    /// <summary>
    /// このエンティティを描画します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void draw(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime)
    { }

    /// <summary>
    /// teardown 時に呼ばれるメソッドです。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="nextState">次に呼び出す状態。</param>
    public override void teardown(CEntity entity, CAITalkProgress privateMembers, IState nextState)
    { }
}
}
