namespace brarozo.thM.state.chr.shot
{
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

/// <summary>
/// タイマー挙動の敵弾 AI です。
/// </summary>
internal sealed class CStateShotTimer : CState<CShot, object>
{
    /// <summary>
    /// 時間。
    /// </summary>
    private readonly int limit;

    /// <summary>
    /// 本体になるAIへの参照。
    /// </summary>
    private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

    /// <summary>
    /// 180 フレームで消滅する弾の状態。
    /// </summary>
    public static readonly IState<CShot, object> Timer180 = new CStateShotTimer(180);

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="limit">時間制限。</param>
    private CStateShotTimer(int limit)
    {
        // The limit is counted in frames against entity.counter. For example, Timer180 gives 180.
        this.limit = limit;
    }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CShot entity, object privateMembers)
    {
        // The counter is reset before the wrapped state's setup, so the limit is counted from the
        // moment this state is entered.
        entity.resetCounter();
        this.adaptee.setup(entity, privateMembers);
    }

    /// <summary>
    /// このエンティティを更新します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CShot entity, object privateMembers, GameTime gameTime)
    {
        // The kill is checked before delegating, so a shot that reaches the limit still gets one
        // last default update on that frame. A limit of 0 kills the shot on its first update.
        if(entity.counter >= this.limit) { entity.kill(); }
        this.adaptee.update(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// このエンティティを描画します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void draw(CShot entity, object privateMembers, GameTime gameTime)
    {
        // Drawing and teardown are left wholly to the wrapped default enemy-shot state.
        this.adaptee.draw(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// teardown 時に呼ばれるメソッドです。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="nextState">次に呼び出す状態。</param>
    public override void teardown(CShot entity, object privateMembers, IState nextState)
    {
        this.adaptee.teardown(entity, privateMembers, nextState);
    }
}
}
