namespace brarozo.thM.state.chr.player.ai.shot.suwako
{
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.player.ai.bomb.suwako;

/// <summary>
/// 諏訪子状態時、ショットボタン押下時の AI です。
/// </summary>
internal sealed class CShotAISuwako : CAIShotBase
{
    /// <summary>
    /// 諏訪子時状態。
    /// </summary>
    public static readonly IState<CEntity, object> instance = new CShotAISuwako();

    /// <summary>
    /// 使用するショット攻撃用の状態を取得します。
    /// </summary>
    protected override IState shotState
    {
        // The shot button always fires through this state.
        get { return CShotAIFire.instance; }
    }

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CShotAISuwako()
    { }

    /// <summary>
    /// ボム動作時の処理を行います。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="gameTime">時間情報。</param>
    protected override void bomb(CEntity entity, GameTime gameTime)
    {
        // Bombing does nothing directly. It only sets the next state of the player's bomb AI, and
        // that AI performs the switch.
        this.player.aiBomb.nextState = CBombAIMain.instance;
    }
}
}
