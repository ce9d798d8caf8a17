/*
 * Startup step that builds the BGM and SE audio objects, installs them on CGame and registers each
 * as a game component, then hands over to CAIScreen. The two instances differ only in the prefix
 * used to form the audio file names. If audio is disabled in the preferences, or building it
 * throws, silent CEmptyAudio objects are used instead. A failure also switches the preference off
 * and saves it, so later starts skip the attempt. setVolume copies the preferred volumes onto the
 * audio categories.
 */
namespace brarozo.thM.state.scene.initialize
{
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.entity.component;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM.core;
using brarozo.thM.data.durable;

/// <summary>
/// オーディオ機能の初期化、およびオーディオ データの読み込みを行う AI です。
/// </summary>
internal sealed class CAIAudio : CAIBase
{
    // static メンバ
    /// <summary>
    /// Windows 用オーディオ初期化状態。
    /// </summary>
    public static readonly IState windows = new CAIAudio("W");

    /// <summary>
    /// Xbox 360 用オーディオ初期化状態。
    /// </summary>
    public static readonly IState xbox360 = new CAIAudio("X");

    /// <summary>
    /// ファイルプレフィックス。
    /// </summary>
    private readonly string prefix = null;

    // Property
    /// <summary>
    /// 次の状態を取得します。
    /// </summary>
    public override IState nextState
    {
        get { return CAIScreen.instance; }
    }

    // static メソッド
    /// <summary>
    /// 設定データの音量をオーディオ カテゴリに反映します。
    /// </summary>
    public static void setVolume()
    {
        CPreferenceData pref = CGame.preferenceData.data;

        // The volumes are applied only when both engines are non-null.
        if(CGame.bgm.engine != null && CGame.se.engine != null)
        {
            CGame.bgm.engine.GetCategory("Music").SetVolume(pref.volumeBGM);
            CGame.se.engine.GetCategory("Default").SetVolume(pref.volumeSE);
        }
    }


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="prefix">ファイルプレフィックス。</param>
    private CAIAudio(string prefix) : base(@"オーディオ機能の初期化、およびオーディオ データの読み込み")
    {
        // The prefix, "W" or "X", selects which set of audio files is loaded.
        this.prefix = prefix;
    }

    /// <summary>
    /// 初期化処理を記述します。
    /// </summary>
    public override void initialize()
    {
        Game game = CGame.instance;
        IAudio bgm = null, se = null;
        CPreferenceData pref = CGame.preferenceData.data;

        if(pref.isEnabledAudio)
        {
            try
            {
                string dir = game.Content.RootDirectory;
                // With prefix "W" this opens W.xgs, W.xsb and WM.xwb for music, and the SE object
                // below adds WS.xwb while being built from the BGM object.
                bgm = new CAudio(
                    Path.Combine(dir, prefix + @".xgs"),
                    Path.Combine(dir, prefix + @".xsb"),
                    Path.Combine(dir, prefix + @"M.xwb"),
                    0,
                    (short)16);
                se = new CAudio(bgm, Path.Combine(dir, prefix + @"S.xwb"));
            }
            catch(Exception e)
            {
                CLogger.add(@"音響機能の初期化に失敗。該当機能を切り離して続行します。");
                CLogger.add(e);
                // Turning the flag off makes the check below replace both objects with empty
                // audio, even if the BGM object had already been built.
                pref.isEnabledAudio = false;
                // The change is saved so later starts do not try the failing audio setup again.
                CGame.preferenceData.save();
            }
        }
        if(!pref.isEnabledAudio)
        {
            bgm = new CEmptyAudio();
            se = new CEmptyAudio();
        }
        CGame.bgm = bgm;
        CGame.se = se;
        // Runs after both objects are assigned, because setVolume reads them from CGame.
        setVolume();

        // Each audio object is registered as a game component so the game drives it from then on.
        new CGameComponent(game, bgm, true);
        new CGameComponent(game, se, true);
    }
}
}
