/*
 * Initialization state that connects the singleton input to the preference data and then moves on
 * to CAIAudio.windows. The sensitivity is read live through a delegate. Key assignments and the
 * active device are copied once by apply. Finally, the input is registered with the game through a
 * new CGameComponent.
 */
namespace brarozo.thM.state.scene.initialize
{
using brarozo.nineball.entity.component;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data.durable;

/// <summary>
/// 入力機能の初期化を行う AI です。
/// </summary>
internal sealed class CAIInput : CAIBase
{
    /// <summary>
    /// 入力初期化状態。
    /// </summary>
    public static readonly IState instance = new CAIInput();

    /// <summary>
    /// 次の状態を取得します。
    /// </summary>
    public override IState nextState
    {
        get { return CAIAudio.windows; }
    }

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CAIInput() : base(@"入力機能の初期化") { }

    /// <summary>
    /// 入力機能を設定データに合わせ、毎フレーム更新させます。
    /// </summary>
    public override void initialize()
    {
        CInput input = CInput.instance;
        // A lambda is used rather than a copied value, so later sensitivity changes in the
        // preferences are read without reassigning.
        input.sensitivity = () => CGame.preferenceData.data.sensitivity;
        // Called after the delegate is assigned, so initializeSensitivity inside apply finds it
        // set.
        apply();
        new CGameComponent(CGame.instance, input, true);
    }

    /// <summary>
    /// 設定データのキー アサイン・使用デバイス・感度を入力機能に反映します (設定の初期化後にも呼ばれます)。
    /// </summary>
    public static void apply()
    {
        // The values are copied into the input, so later changes to the preference data need
        // another apply call.
        CPreferenceData pref = CGame.preferenceData.data;
        CInput input = CInput.instance;
        input.keyboard.assign = pref.assignKeyboard;
        input.gamePad.assign = pref.assignGamePad;
        input.legacy.assign = pref.assignLegacyGamePad;
        input.activeDevice = pref.activeDevice;
        input.initializeSensitivity();
    }
}
}
