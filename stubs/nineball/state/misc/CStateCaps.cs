// 作者のフレームワーク brarozo.nineball の代役（起動時に機械の機能を調べて記録する状態）。ゲームの呼び出し方から書いたもの。
using System;
using System.Runtime.InteropServices;
using brarozo.nineball.entity;
using brarozo.nineball.util;
using brarozo.nineball.util.caps;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.nineball.state.misc
{
	/// <summary>
	/// 実行環境（OS・ランタイム・CPU）を起動ログに書き、nextStateへ移る状態。
	/// </summary>
	public sealed class CStateCapsEnvironment : CState<IEntity, object>
	{
		public static readonly CStateCapsEnvironment instance = new CStateCapsEnvironment();

		/// <summary>調べ終えたあとに移る状態。</summary>
		public IState nextState;

		private CStateCapsEnvironment() { }

		public override void setup(IEntity entity, object privateMembers)
		{
			CLogger.add(string.Format("OS: {0} ({1}), .NET: {2}, CPU: {3} x{4}, 64bit: {5}",
				RuntimeInformation.OSDescription, RuntimeInformation.OSArchitecture,
				RuntimeInformation.FrameworkDescription, RuntimeInformation.ProcessArchitecture,
				Environment.ProcessorCount, Environment.Is64BitProcess.ToStringOX()));
		}

		public override void update(IEntity entity, object privateMembers, GameTime gameTime)
		{
			entity.nextState = nextState;
		}
	}

	/// <summary>
	/// グラフィックス機能を調べてreportにまとめ、nextStateへ移る状態。
	/// </summary>
	public sealed class CStateCapsXNA : CState<IEntity, object>
	{
		public static readonly CStateCapsXNA instance = new CStateCapsXNA();

		/// <summary>調べ終えたあとに移る状態。</summary>
		public IState nextState;

		/// <summary>調べた結果。</summary>
		public string report = string.Empty;

		private CStateCapsXNA() { }

		public override void setup(IEntity entity, object privateMembers)
		{
			GraphicsAdapter adapter = GraphicsAdapter.DefaultAdapter;
			DisplayMode mode = adapter.CurrentDisplayMode;
			report = string.Format("GraphicsAdapter: {0}, 画面: {1}x{2} {3}, Reach: {4}, HiDef: {5}",
				adapter.Description, mode.Width, mode.Height, mode.Format,
				adapter.IsProfileSupported(GraphicsProfile.Reach).ToStringOX(),
				adapter.IsProfileSupported(GraphicsProfile.HiDef).ToStringOX());
		}

		public override void update(IEntity entity, object privateMembers, GameTime gameTime)
		{
			entity.nextState = nextState;
		}
	}
}
