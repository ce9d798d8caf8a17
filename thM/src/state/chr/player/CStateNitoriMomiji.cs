/*
 * Player character state for the Nitori and Momiji pair. Fast movement uses the Nitori dot texture
 * and the Nitori shot AI, and slow movement uses the Momiji ones, while both share the common
 * animation data. Setup writes the shot AIs, speeds and hit area onto the player and then calls
 * the base setup.
 */
namespace brarozo.thM.state.chr.player
{
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.player.ai.shot.momiji;
using brarozo.thM.state.chr.player.ai.shot.nitori;

/// <summary>
/// にとみ状態。
/// </summary>
internal sealed class CStateNitoriMomiji : CStatePlayerBase
{
    /// <summary>
    /// 「にとみ」状態。
    /// </summary>
    public static readonly CStatePlayerBase instance = new CStateNitoriMomiji();

    /// <summary>
    /// 高速移動時テクスチャを取得します。
    /// </summary>
    protected override Texture2D textureFast
    {
        get { return data.CONTENT.texDotPlayerNitori; }
    }

    /// <summary>
    /// 低速移動時テクスチャを取得します。
    /// </summary>
    protected override Texture2D textureSlow
    {
        get { return data.CONTENT.texDotPlayerMomiji; }
    }

    /// <summary>
    /// アニメーション データを取得します。
    /// </summary>
    protected override CAnimationSpriteData animationData
    {
        get { return data.CONTENT.asiPlayerCommon; }
    }

    /// <summary>
    /// プレイヤーのキャラ種類を取得します。
    /// </summary>
    protected override EPlayer type
    {
        get { return EPlayer.nitoriMomiji; }
    }

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CStateNitoriMomiji()
    { }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CPlayer entity, object privateMembers)
    {
        // Which shot AI runs depends on whether the player is moving fast or slow, mirroring the
        // two textures above.
        entity.fastShotState = CShotAINitori.instance;
        entity.slowShotState = CShotAIMomiji.instance;
        // Fast and slow base speeds, 4 and 2.2; other player states are free to set different
        // values.
        entity.baseSpeedFast = 4f;
        entity.baseSpeedSlow = 2.2f;
        entity.hitArea = 16;
        // Called last so that the base setup sees the shot AIs, speeds and hit area already in
        // place.
        base.setup(entity, privateMembers);
    }
}
}
