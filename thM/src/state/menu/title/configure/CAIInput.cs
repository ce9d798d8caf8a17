/*
 * Input settings page of the configuration menu, with six items: repeat delay, repeat interval,
 * force feedback, sensitivity, device and button assignment. Confirming an item runs the action at
 * the same index in the action array, which changes the shared preference data. After each
 * confirm, input sensitivity is reinitialised and every displayed value is rebuilt from the
 * preferences. The device item cycles through four device combinations and skips any that include
 * legacy game pads when none are connected; the assign item leaves for the device assignment
 * screen.
 */
namespace brarozo.thM.state.menu.title.configure
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.input;
	using brarozo.nineball.state;
	using brarozo.nineball.util;
	using brarozo.nineball.util.collection.input;
	using brarozo.thM;
	using brarozo.thM.core;
	using brarozo.thM.data.durable;
	using brarozo.thM.state.menu.title.configure.assign;
	using brarozo.thM.state.scene.initialize;
	using brarozo.nineball.data.input;
	using Microsoft.Xna.Framework.GamerServices;

	/// <summary>
	/// 設定画面:入力設定のAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CAIInput : CAIConfigureBase
	{
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState instance = new CAIInput();

		/// <summary>
		/// 選択時の動作を返します。
		/// </summary>
		private readonly Action<CEntity, CPreferenceData>[] action;

		/// <summary>
		/// 使用可能なデバイスについて記録された配列を表します。
		/// </summary>
		private readonly EDevice[] devices;

		/// <summary>
		/// 感性が記録された配列を表します。
		/// </summary>
		private readonly ControllerSensitivity[] sensitivities;

		/// <summary>
		/// 入力デバイスのテキストを返します。
		/// </summary>
		private readonly String[] activeDeviceDescription;

		/// <summary>
		/// 項目と選択時の動作、デバイスと感性の一覧を設定します。
		/// </summary>
		private CAIInput() : base(new SData[] {
			new SData { caption = "Repeat Delay", description = "Time before a held key repeats." },
			new SData { caption = "Repeat Interval", description = "Time between key repeats." },
			new SData { caption = "Force Feedback", description = "Vibrate the game pad." },
			new SData { caption = "Sensitivity", description = "Stick sensitivity." },
			new SData { caption = "Device", description = "Input devices in use." },
			new SData { caption = "Assign", description = "Assign the buttons of a device." } })
		{
			// all is the union of the three device flags, and its value is the largest index
			// needed below.
			EDevice all = EDevice.keyboard | EDevice.GamePad | EDevice.legacy_gamepad;
			devices = new EDevice[] { all, EDevice.keyboard, EDevice.keyboard | EDevice.GamePad, EDevice.keyboard | EDevice.legacy_gamepad };
			String[] names = { "All", "Keyboard", "Key+Pad", "Key+Legacy" };
			// The description array is indexed by the device flag value itself, so it is sized
			// (Int32)all + 1; slots for combinations not in devices stay null.
			activeDeviceDescription = new String[(Int32)all + 1];
			// Each of the four combinations gets its name at the index equal to its own flag
			// value.
			for (Int32 i = devices.Length; --i >= 0; ) activeDeviceDescription[(Int32)devices[i]] = names[i];
			// Every value of ControllerSensitivity, in enum order, becomes one step of the
			// sensitivity cycle.
			sensitivities = (ControllerSensitivity[])Enum.GetValues(typeof(ControllerSensitivity));
			// The order matches the six menu items, so action[selected] is the handler for the
			// highlighted item.
			action = new Action<CEntity, CPreferenceData>[] { selectKeyRepeatDelay,
				selectKeyRepeatInterval, switchForceFeedback, selectSensitivity, selectDevice, selectAssign };
		}

		/// <summary>
		/// 初期化前に処理を行います。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="privateMembers">状態ごとの実行データ。</param>
		public override void setup(CEntity entity, Object privateMembers)
		{
			// The value texts are filled before the base setup runs, so the page opens with
			// current settings.
			reflesh();
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="privateMembers">状態ごとの実行データ。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CEntity entity, Object privateMembers, GameTime gameTime)
		{
			// While Force Feedback is highlighted, a vibration preset is started every 70 frames
			// as a preview.
			if (selected == 2 && entity.counter % 70 == 0)
			{
				CInput.instance.startForce(EForcePreset.one.getPresetData());
			}
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 決定を押します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		protected override void onEnter(CEntity entity)
		{
			// The handler changes CGame.preferenceData.data in place; the refresh then shows the
			// new values.
			action[selected].Invoke(entity, CGame.preferenceData.data);
			CInput.instance.initializeSensitivity();
			reflesh();
		}

		/// <summary>
		/// 設定値を再取得します。
		/// </summary>
		private void reflesh()
		{
			CPreferenceData dat = CGame.preferenceData.data;
			// Settings are stored in frames and shown in milliseconds at 60 frames per second,
			// about 16.67 ms per frame.
			const Single coefficient = 1000.0f / 60.0f;
			// For example a delay of 30 frames shows as "500ms", and an interval of 4 frames
			// rounds from 66.67 to "67ms".
			values[0].text = String.Format("{0:0}ms", Math.Round(dat.keyRepeatDelay * coefficient));
			values[1].text = String.Format("{0:0}ms", Math.Round(dat.keyRepeatInterval * coefficient));
			values[2].text = dat.isEnabledForceFeedback.ToStringON();
			values[3].text = dat.sensitivity.ToString();
			// The stored device flags index the description array directly; a combination not
			// listed in devices would show a null text.
			values[4].text = activeDeviceDescription[(Int32)dat.activeDevice];
		}

		/// <summary>
		/// 使用デバイスを次のデバイスに変更します。
		/// </summary>
		/// <param name="data">設定値。</param>
		private void selectNextDevice(CPreferenceData data)
		{
			// The index after the current combination is passed to CMisc.clampLoop with the range
			// 0 to devices.Length. If the current value is not listed, FindLastIndex gives -1 and
			// the index becomes 0, which is "All".
			data.activeDevice
				= devices[(Int32)CMisc.clampLoop(
				Array.FindLastIndex(devices, (v) => v == data.activeDevice) + 1,
				0, devices.Length)];
			// With no legacy pads connected, a choice that includes the legacy flag is skipped by
			// trying the next one. Keyboard and Key+Pad lack that flag, so the recursion reaches
			// one of them.
			if (CLegacyInputCollection.instance.inputList.Count == 0
				&& (data.activeDevice & EDevice.legacy_gamepad) > 0)
			{
				selectNextDevice(data);
			}
			// The chosen combination is applied to the live input system as well as stored in the
			// preferences.
			CInput.instance.activeDevice = data.activeDevice;
		}

		/// <summary>キーリピート時間の選択</summary>
		private static void selectKeyRepeatDelay(CEntity e, CPreferenceData d)
		{
			// Each confirm adds 10 frames and passes the result to clampLoop with the range 10 to
			// 60; for example 30 becomes 40.
			d.keyRepeatDelay = (Int16)CMisc.clampLoop(
				d.keyRepeatDelay + 10, 10, 60, false, false);
		}

		/// <summary>キーリピート間隔の選択</summary>
		private static void selectKeyRepeatInterval(CEntity e, CPreferenceData d)
		{
			// Each confirm adds 1 frame and passes the result to clampLoop with the range 2 to 10.
			d.keyRepeatInterval = (Int16)CMisc.clampLoop(
				d.keyRepeatInterval + 1, 2, 10, false, false);
		}

		/// <summary>フォースフィードバック有効性の選択</summary>
		private static void switchForceFeedback(CEntity e, CPreferenceData d)
		{
			d.isEnabledForceFeedback = !d.isEnabledForceFeedback;
		}

		/// <summary>ゲームパッド感性の選択</summary>
		private void selectSensitivity(CEntity e, CPreferenceData d)
		{
			Int32 index = Array.FindLastIndex(sensitivities,
				(v) => v == d.sensitivity);
			// Moves to the next enum value in the cycle; an unmatched value gives index -1 and so
			// restarts at the first.
			d.sensitivity = sensitivities[(Int32)CMisc.clampLoop(
				index + 1, 0, sensitivities.Length)];
		}

		/// <summary>入力デバイス変更の選択</summary>
		private void selectDevice(CEntity e, CPreferenceData d)
		{
			selectNextDevice(d);
		}

		/// <summary>キー設定の選択</summary>
		private void selectAssign(CEntity e, CPreferenceData d)
		{
			// The page is removed before the state switches to the device picker for assignment.
			remove(true);
			e.nextState = CAIDevice.instance;
		}
	}
}
