/*
 * Title-menu configuration page for three gameplay settings: starting lives, starting bombs and
 * allowed continues. Pressing enter on a row runs the matching increment action and then redraws
 * every row's value as a string of stars taken from the shared preference data. The action array's
 * order must match the order of the captions passed to the base constructor, because both are
 * indexed by the selected row.
 */
namespace brarozo.thM.state.menu.title.configure
{
using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;

/// <summary>
/// ゲームプレイ設定時の AI です。
/// </summary>
internal sealed class CAIGameplay : CAIConfigureBase
{
    // staticメンバ
    /// <summary>
    /// ゲームプレイ設定状態。
    /// </summary>
    public static readonly IState<CEntity, object> instance = new CAIGameplay();

    /// <summary>
    /// 設定更新処理配列。
    /// </summary>
    private readonly Action<CPreferenceData>[] action = null;

    /// <summary>
    /// 項目と設定更新処理を設定します。
    /// </summary>
    private CAIGameplay() : base(new SData[] {
        new SData { caption = "Lives", description = "Lives at the start (1-9)." },
        new SData { caption = "Bombs", description = "Bombs at the start (1-9)." },
        new SData { caption = "Continues", description = "Continues allowed (0-9)." } })
    {
        // Index 0 changes lives, 1 changes bombs and 2 changes continues, the same order as the
        // captions above.
        action = new Action<CPreferenceData>[] { plusLife, plusBomb, plusContinue };
    }

    /// <summary>
    /// 設定値を追加する処理を行います。
    /// </summary>
    /// <param name="d">設定データ。</param>
    private static void plusLife(CPreferenceData d)
    {
        // Adds one and passes the result through clampLoop with bounds 1 and 10; the caption gives
        // the range as 1-9.
        d.amountLife = (short)CMisc.clampLoop(d.amountLife + 1, 1, 10);
    }

    /// <summary>
    /// 設定値を追加する処理を行います。
    /// </summary>
    /// <param name="d">設定データ。</param>
    private static void plusBomb(CPreferenceData d)
    {
        d.amountBomb = (short)CMisc.clampLoop(d.amountBomb + 1, 1, 10);
    }

    /// <summary>
    /// 設定値を追加する処理を行います。
    /// </summary>
    /// <param name="d">設定データ。</param>
    private static void plusContinue(CPreferenceData d)
    {
        // Continues use a lower bound of 0 instead of 1, matching the 0-9 range in the caption.
        d.amountContinue = (short)CMisc.clampLoop(d.amountContinue + 1, 0, 10);
    }


    /// <summary>
    /// このエンティティを構成する仮想メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">仮想メンバ。</param>
    public override void setup(CEntity entity, object privateMembers)
    {
        // Fills the value texts before the base setup so the page shows current settings from its
        // first frame.
        this.reflesh();
        base.setup(entity, privateMembers);
    }

    /// <summary>
    /// 選択された設定値を更新し、表示に反映する処理を行います。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    protected override void onEnter(CEntity entity)
    {
        // The selected row picks the action, and it edits the live preference data in place.
        action[this.selected].Invoke(CGame.preferenceData.data);
        this.reflesh();
    }

    /// <summary>
    /// 表示を更新します。
    /// </summary>
    private void reflesh()
    {
        CPreferenceData d = CGame.preferenceData.data;

        // Lives and bombs show one star fewer than the stored value, so 3 lives give two stars and
        // 1 life gives an empty string.
        this.values[0].text = new string('★', d.amountLife - 1);
        this.values[1].text = new string('★', d.amountBomb - 1);
        // Continues are shown one star per continue, so 0 gives an empty string.
        this.values[2].text = new string('★', d.amountContinue);
    }
}
}
