// 作者のフレームワーク brarozo.nineball の代役（XACT 音響）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace brarozo.nineball.entity.audio
{
	/// <summary>
	/// キューを名前で再生する音響。
	/// </summary>
	public interface IAudio : ITask, IDisposable
	{
		/// <summary>音響エンジン。音響がなければnull。</summary>
		AudioEngine engine { get; }

		void play(string cueName);
		void pause(string cueName);
		void resume(string cueName);
		void stop();
		void stop(AudioStopOptions options);
	}

	/// <summary>
	/// MonoGame の XACT (AudioEngine・SoundBank・WaveBank) による音響。
	/// </summary>
	public sealed class CAudio : IAudio
	{
		private readonly SoundBank soundBank;
		private readonly WaveBank waveBank;
		private readonly bool ownEngine;
		private readonly List<Cue> cues = new List<Cue>();

		public AudioEngine engine { get; private set; }

		/// <summary>
		/// エンジン・サウンドバンク・ウェーブバンクを開きます。
		/// DesktopGL はストリーミング再生できないので、ウェーブバンクは丸ごと読み込み、offset と packetSize は使いません。
		/// </summary>
		public CAudio(string xgsPath, string xsbPath, string xwbPath, int offset, short packetSize)
		{
			engine = new AudioEngine(xgsPath);
			soundBank = new SoundBank(engine, xsbPath);
			waveBank = new WaveBank(engine, xwbPath);
			ownEngine = true;
		}

		/// <summary>
		/// 別の音響とエンジン・サウンドバンクを共有し、ウェーブバンクを追加で開きます。
		/// </summary>
		public CAudio(IAudio shareEngineWith, string xwbPath)
		{
			CAudio other = (CAudio)shareEngineWith;
			engine = other.engine;
			soundBank = other.soundBank;
			waveBank = new WaveBank(engine, xwbPath);
		}

		public void play(string cueName)
		{
			Cue cue = soundBank.GetCue(cueName);
			cue.Play();
			cues.Add(cue);
		}

		public void pause(string cueName)
		{
			cues.ForEach(c => { if (c.Name == cueName && c.IsPlaying) c.Pause(); });
		}

		public void resume(string cueName)
		{
			cues.ForEach(c => { if (c.Name == cueName && c.IsPaused) c.Resume(); });
		}

		public void stop()
		{
			stop(AudioStopOptions.AsAuthored);
		}

		public void stop(AudioStopOptions options)
		{
			cues.ForEach(c => c.Stop(options));
		}

		/// <summary>エンジンを更新し、止まったキューを片付けます。</summary>
		public void update(GameTime gameTime)
		{
			if (ownEngine)
			{
				engine.Update();
			}
			cues.RemoveAll(c => { if (c.IsStopped) c.Dispose(); return c.IsDisposed; });
		}

		public void draw(GameTime gameTime) { }

		public void Dispose()
		{
			stop(AudioStopOptions.Immediate);
			cues.ForEach(c => c.Dispose());
			cues.Clear();
			waveBank.Dispose();
			if (ownEngine)
			{
				soundBank.Dispose();
				engine.Dispose();
			}
		}
	}

	/// <summary>
	/// 音響を使わないときの、何もしない音響。
	/// </summary>
	public sealed class CEmptyAudio : IAudio
	{
		public AudioEngine engine { get { return null; } }
		public void play(string cueName) { }
		public void pause(string cueName) { }
		public void resume(string cueName) { }
		public void stop() { }
		public void stop(AudioStopOptions options) { }
		public void update(GameTime gameTime) { }
		public void draw(GameTime gameTime) { }
		public void Dispose() { }
	}

	/// <summary>
	/// 音量。値は振幅の倍率 (0～1) で、表示はデシベルです。
	/// </summary>
	public struct SVolume
	{
		/// <summary>0dB（作成時のままの音量）。</summary>
		public static readonly SVolume Zero = new SVolume(1f);

		private readonly float value;

		public SVolume(float value) { this.value = value; }

		public static explicit operator float(SVolume volume) { return volume.value; }

		/// <summary>音量を足します。1 を超えたら 0 に戻ります。</summary>
		public static SVolume operator +(SVolume volume, float amount)
		{
			float v = (float)Math.Round(volume.value + amount, 2);
			return new SVolume(v > 1f ? 0f : v);
		}

		public override string ToString()
		{
			return value <= 0f ? "-∞dB" : string.Format("{0:0.0}dB", 20.0 * Math.Log10(value));
		}
	}
}
