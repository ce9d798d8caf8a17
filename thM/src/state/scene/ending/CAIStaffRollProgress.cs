/*
 * Ending state that shows the staff-roll entries one after another through the gizmo manager.
 * Everything is driven by the entity's counter: near the start of each cycle it creates a gizmo
 * for the current entry; at the 600 mark it moves to the next entry and restarts the cycle if one
 * remains, and otherwise it carries on to the 800 mark and disposes its entity. The entry index is
 * a field on the shared instance, and this state also updates, draws and disposes the gizmo
 * manager.
 */
namespace brarozo.thM.state.scene.ending
{
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.gizmo.ending;

/// <summary>
/// スタッフロール進行時の AI です。
/// </summary>
internal sealed class CAIStaffRollProgress : CState<CEntity, object>
{
    // Static メンバ
    /// <summary>
    /// スタッフロール進行状態。
    /// </summary>
    public static readonly IState<CEntity, object> instance = new CAIStaffRollProgress();

    /// <summary>
    /// テクスチャへのインデックス。
    /// </summary>
    private int index = 0;

    /// <summary>
    /// スタッフロール。
    /// </summary>
    private readonly CPD.talk.CStaffRollData[] staffRoll = (CPD.talk.CStaffRollData[])data.CONTENT.ending_Staffroll;

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CAIStaffRollProgress()
    { }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CEntity entity, object privateMembers)
    {
        entity.resetCounter();
        // The index belongs to the shared instance, so it must be reset here or a second run would
        // continue from the old entry.
        this.index = 0;
        // Clears gizmos left from earlier scenes before the first staff-roll entry is created.
        CGizmoManager.instance.cleanup();
    }

    /// <summary>
    /// このエンティティを更新します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CEntity entity, object privateMembers, GameTime gameTime)
    {
        // The cases compare counter minus one, so the entry is created when the counter reads 1,
        // the advance check runs at 601 and disposal happens at 801.
        switch(entity.counter - 1)
        {
        case 0:
            this.create();
            break;
        case 600:
            // スタッフ用テクスチャの指定
            if(this.staffRoll.Length > ++this.index)
            {
                entity.resetCounter();
            }
            break;
        case 800:
            // Reached only after the last entry, because every earlier entry resets the counter at
            // 601.
            entity.Dispose();
            break;
        }
        ((CEntity)CGizmoManager.instance).update(gameTime);
    }

    /// <summary>
    /// このエンティティを描画します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void draw(CEntity entity, object privateMembers, GameTime gameTime)
    {
        ((CEntity)CGizmoManager.instance).draw(gameTime);
    }

    /// <summary>
    /// teardown 時に呼ばれるメソッドです。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="nextState">次に呼び出す状態。</param>
    public override void teardown(CEntity entity, object privateMembers, IState nextState)
    {
        ((CEntity)CGizmoManager.instance).Dispose();
    }

    /// <summary>
    /// スタッフロールを生成します。
    /// </summary>
    private void create()
    {
        CPD.talk.CStaffRollData staffRoll = this.staffRoll[this.index];
        // Every entry is placed at the same point, (448, 240).
        CCharacter chr = CGizmoManager.instance.create(CStateStaffRoll.instance, new Vector2(448, 240));
        // The entry names its texture, which is looked up in the content data and cast through the
        // cache type to a Texture2D.
        chr.anyData = (Texture2D)(data.CCache<Texture2D>)data.CONTENT.find(staffRoll.texture);
        // Slots 0 to 3 carry the source rectangle and slot 4 carries the scale.
        chr.values[4] = staffRoll.scale;
        chr.values[0] = staffRoll.rect.X;
        chr.values[1] = staffRoll.rect.Y;
        chr.values[2] = staffRoll.rect.Width;
        chr.values[3] = staffRoll.rect.Height;
    }
}
}
