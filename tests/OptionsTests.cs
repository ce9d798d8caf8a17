using System;
using System.Reflection;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.menu.core;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.menu.title.configure;
using brarozo.thM.state.menu.title.configure.assign;
using brarozo.thM.state.menu.title.game;
using brarozo.thM.state.scene;
using brarozo.thM.state.scene.title;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace thM.Tests
{
	/// <summary>The option menus (gameplay, audio, input, key assignment, reset), played from the title.</summary>
	public class OptionsTests
	{
		private static CPreferenceData Pref => CGame.preferenceData.data;

		/// <summary>The preferences file (loaded; changed and saved when <paramref name="change"/> is given).</summary>
		private static CPreferenceData Saved(Action<CPreferenceData> change = null)
		{
			var file = new CSerializeHelper<CPreferenceData>(CGame.name, brarozo.thM.Properties.Resources.FILE_PREFERENCE, true);
			file.load();
			if (change != null) { change(file.data); file.save(); }
			return file.data;
		}

		private static IState State() => ((CEntity)typeof(CSceneTitle).GetField("aiMenu", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(CSceneTitle.instance)).currentState;

		/// <summary>The volume that the audio engine's category holds (MonoGame keeps it in a private array).</summary>
		private static float CategoryVolume(string name) => ((float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(CGame.bgm.engine.GetCategory(name)))[0];

		private static Type Menu() => State()?.GetType();

		private static (IState, int) Cursor() => (State(), (State() as CAIStateBase)?.selected ?? -1);

		/// <summary>Presses each key until the menu's state or cursor moves (again if the game missed it), then waits for menu T.</summary>
		private static void To<T>(GameSession s, params string[] keys)
		{
			foreach (string key in keys)
			{
				var before = Cursor();
				Until(s, key, () => !Cursor().Equals(before));
			}
			try { s.WaitFor(() => Menu() == typeof(T), 10); }
			catch (TimeoutException) { throw new Exception(typeof(T).Name + " not reached, in " + Menu()?.Name); }
		}

		/// <summary>Taps a key (held shorter than the configure menus' key repeat delay).</summary>
		private static void Tap(GameSession s, string key)
		{
			s.Down(key);
			s.Sleep(20);
			s.Up(key);
			s.Sleep(150);
		}

		/// <summary>Taps the key until the condition holds.</summary>
		private static void Until(GameSession s, string key, Func<bool> done)
		{
			for (int i = 0; i < 12 && !done(); i++)
			{
				Tap(s, key);
				for (int t = 0; t < 40 && !done(); t++) s.Sleep(20);
			}
			Assert.True(done(), "pressing " + key + " in " + Menu()?.Name);
		}

		/// <summary>From the main menu's Option item: start, the first difficulty and player.</summary>
		private static void StartGame(GameSession s)
		{
			To<CAIStateSelectDifficulty>(s, "Up", "Up", "z");
			To<CAISelectPlayer>(s, "z");
			Until(s, "z", () => Menu() != typeof(CAISelectPlayer));
			s.WaitFor(GameSession.Scene<CSceneGame>);
		}

		private static void Title(GameSession s)
		{
			s.WaitFor(GameSession.Scene<CSceneTitle>);
			s.WaitFor(() => Menu() == typeof(CAIStateMain));
		}

		private static bool Shot => CInput.instance.collection.buttonList[1].pressZ;

		[Fact]
		public void LivesSetToFiveStartTheNextGameWithFiveAndContinuesWrapToNone() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			Saved(p => p.amountLife = 4);
			GameSession.Play(s =>
			{
				Title(s);
				To<CAIConfigureRoot>(s, "Down", "Down", "z");
				To<CAIGameplay>(s, "z");
				Until(s, "z", () => Pref.amountLife == 5);
				To<CAIGameplay>(s, "Down", "Down");
				Until(s, "z", () => Pref.amountContinue == 0);
				To<CAIConfigureRoot>(s, "x");
				Assert.Equal(5, Saved().amountLife);
				To<CAIStateMain>(s, "x");
				StartGame(s);
				s.WaitFor(() => CPlayer.instance.life == 5, 10);
			});
			Assert.Equal(0, Saved().amountContinue);
		});

		[Fact]
		public void AudioSwitchAndRaisedBgmVolumeAreSaved() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			Saved(p => p.volumeBGM = 0.5f);
			GameSession.Play(s =>
			{
				Title(s);
				To<CAIConfigureRoot>(s, "Down", "Down", "z");
				To<CAIAudio>(s, "Down", "z");
				// audio is on (the silent XACT data is there); switching it off takes effect from the next start
				Until(s, "z", () => !Pref.isEnabledAudio);
				To<CAIAudio>(s, "Down");
				Until(s, "z", () => Pref.volumeBGM == 0.6f);
				s.WaitFor(() => CategoryVolume("Music") == 0.6f, 5);
				// the test sound plays every 60 frames while SE volume is selected
				To<CAIAudio>(s, "Down");
				s.Sleep(1000);
				float se = Pref.volumeSE;
				Until(s, "z", () => Pref.volumeSE != se);
				s.WaitFor(() => CategoryVolume("Default") == Pref.volumeSE, 5);
				To<CAIConfigureRoot>(s, "x");
			});
			CPreferenceData saved = Saved();
			Assert.False(saved.isEnabledAudio);
			Assert.Equal(0.6f, saved.volumeBGM);
		});

		[Fact]
		public void InputSettingsWrapAndSkipPadModesWithoutLegacyPad() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			Saved(p => { p.keyRepeatDelay = 60; p.keyRepeatInterval = 10; });
			GameSession.Play(s =>
			{
				Title(s);
				To<CAIConfigureRoot>(s, "Down", "Down", "z");
				To<CAIInput>(s, "Down", "Down", "z", "Down");
				Until(s, "z", () => Pref.keyRepeatInterval == 2);
				To<CAIInput>(s, "Down");
				Until(s, "z", () => Pref.isEnabledForceFeedback);
				To<CAIInput>(s, "Down");
				Until(s, "z", () => Pref.sensitivity != ControllerSensitivity.Medium);
				To<CAIInput>(s, "Down");
				Until(s, "z", () => Pref.activeDevice == EDevice.keyboard);
				Until(s, "z", () => Pref.activeDevice != EDevice.keyboard);
				// no legacy pad: the modes with the legacy pad are skipped
				Assert.Equal(EDevice.keyboard | EDevice.GamePad, CInput.instance.activeDevice);
				// last, as it makes the key repeat start after 10 frames (so a held key may step on past 10)
				Until(s, "Up", () => (State() as CAIStateBase)?.selected == 0);
				Until(s, "z", () => Pref.keyRepeatDelay < 60);
				To<CAIConfigureRoot>(s, "x");
			});
			CPreferenceData saved = Saved();
			Assert.Equal(new object[] { 2, true, EDevice.keyboard | EDevice.GamePad },
				new object[] { (int)saved.keyRepeatInterval, saved.isEnabledForceFeedback, saved.activeDevice });
			Assert.InRange(saved.keyRepeatDelay, 10, 50);
			Assert.NotEqual(ControllerSensitivity.Medium, saved.sensitivity);
		});

		[Fact]
		public void KeysReassignedOnTheKeyboardWorkInTheNextGame() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				Title(s);
				To<CAIConfigureRoot>(s, "Down", "Down", "z");
				To<CAIInput>(s, "Down", "Down", "z");
				To<CAIDevice>(s, "Up", "z");
				To<CAIInput>(s, "x");
				To<CAIDevice>(s, "z");
				// no pad under Xvfb: both pads are locked, the cursor stays on the keyboard
				Tap(s, "Down");
				Assert.Equal(0, ((CAIStateBase)CAIDevice.instance).selected);
				To<CAIKeyboardAxis>(s, "z");
				To<CAIKeyboardButton>(s, "z");
				To<CAIInput>(s, "a", "s", "Shift_L", "space", "Escape", "z", "x");
				Assert.Equal(new[] { -3, 65, 83, 160, 32, 27, 90, 88 }, Saved().assignKeyboard);
				To<CAIConfigureRoot>(s, "x");
				To<CAIStateMain>(s, "x");
				StartGame(s);
				s.Down("a");
				s.WaitFor(() => Shot, 5);
				s.Up("a");
			});
		});

		[Fact]
		public void ResetWithNoKeepsSettingsAndWithYesRestoresDefaultsAtOnce() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			Saved(p => { p.amountLife = 5; p.assignKeyboard[1] = 65; });
			var records = new CSerializeHelper<CResultData>(CGame.name, brarozo.thM.Properties.Resources.FILE_RESULT, true);
			records.data.hiscore = 123456789;
			records.save();
			GameSession.Play(s =>
			{
				Title(s);
				// the assignment saved before the start is in force
				s.Down("a");
				s.WaitFor(() => Shot, 5);
				s.Up("a");
				To<CAIConfigureRoot>(s, "Down", "Down", "z");
				To<CAIResetRoot>(s, "Up", "z");
				To<CAIConfigureRoot>(s, "x");
				To<CAIResetRoot>(s, "z");
				To<CAIResetConfirm>(s, "z");
				To<CAIConfigureRoot>(s, "z");
				Assert.Equal(5, Saved().amountLife);
				To<CAIResetRoot>(s, "z");
				To<CAIResetConfirm>(s, "z");
				To<CAIConfigureRoot>(s, "Up", "z");
				Assert.Equal(3, Saved().amountLife);
				Assert.Equal(90, Saved().assignKeyboard[1]);
				records.load();
				Assert.Equal(123456789, records.data.hiscore);
				// Reset All clears the records as well, on disk and in the running game
				To<CAIResetRoot>(s, "z");
				To<CAIResetConfirm>(s, "Down", "z");
				To<CAIConfigureRoot>(s, "Up", "z");
				records.load();
				Assert.Equal(0, records.data.hiscore);
				Assert.Equal(0, CGame.resultData.data.hiscore);
				s.Down("a");
				s.Sleep(300);
				Assert.False(Shot);
				s.Up("a");
				s.Down("z");
				s.WaitFor(() => Shot, 5);
				s.Up("z");
			});
		});
	}
}
