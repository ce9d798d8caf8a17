using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.cutin;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{
	/// <summary>
	/// 日向ボスの状態管理機能を実装します。
	/// </summary>
	internal sealed class CStateHyugaA : CStateBossBase
	{
		/// <summary>
		/// 日向ボス状態の常置インスタンスを表す
		/// <see cref="IState"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateHyugaA();

		/// <summary>
		/// <see cref="CStateHyugaA"/> の新しいインスタンスを初期化します。
		/// </summary>
		public CStateHyugaA() : base(131072, 5000,
			new Rectangle(0 * 0x10, 5 * 0x10 + 4, 0x5c, 0x10))
		{
		}

		/// <summary>
		/// 状態のリストを取得します。
		/// </summary>
		protected override IState[] mode
		{
			// A fresh array is built on every read.
			get
			{
				// Four normal/spell pairs come first, and A5S closes the list alone.
				return new IState[] {
					CAIHyugaA1.instance, CAIHyugaA1S.instance,
					CAIHyugaA2.instance, CAIHyugaA2S.instance,
					CAIHyugaA3.instance, CAIHyugaA3S.instance,
					CAIHyugaA4.instance, CAIHyugaA4S.instance,
					CAIHyugaA5S.instance,
				};
			}	// get
		}
	}	// class

	/// <summary>
	/// スペルカード背景の AI 状態を定義します。
	/// </summary>
	internal sealed class CAISpellBG : CAISpellBGBase
	{
		/// <summary>
		/// 明るさ変更デリゲート。
		/// </summary>
		private static System.Func<int, byte> fadeInBright = fadeIn;

		/// <summary>
		/// 明るさ固定デリゲート。
		/// </summary>
		private static System.Func<int, byte> fullBright = full;

		/// <summary>
		/// Static initializers run in text order. fadeInBright and fullBright sit above this line,
		/// so they are already set when normal and reverse are built. Placed below, they would be
		/// passed as null. layer is only read in draw, so its later position does not matter.
		/// </summary>
		public static readonly CAISpellBGBase normal =
			new CAISpellBG(fadeInBright, CONTENT.texSpellBGHyuga1);

		/// <summary>
		/// reverse starts at full brightness, uses the second texture and creates no cut-in.
		/// </summary>
		public static readonly CAISpellBGBase reverse =
			new CAISpellBG(fullBright, CONTENT.texSpellBGHyuga2);

		/// <summary>
		/// 描画レイヤー。
		/// </summary>
		private static readonly float layer = ELayer.background.getLayer();

		/// <summary>
		/// 明るさを変更する関数を取得します。
		/// </summary>
		private readonly System.Func<int, byte> getBright;

		/// <summary>
		/// テクスチャへの参照を取得します。
		/// </summary>
		private readonly Texture2D texture;

		/// <summary>
		/// <see cref="CAISpellBG"/> の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="getBright">明るさを変更する関数。</param>
		/// <param name="texture">背景のテクスチャ。</param>
		public CAISpellBG(System.Func<int, byte> getBright, Texture2D texture)
			: base(0x63)
		{
			// Every instance has the same expiry of 0x63 (99) frames and differs only in its
			// brightness function and texture.
			this.getBright = getBright;
			this.texture = texture;
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(
			brarozo.nineball.entity.CVariableOwner entity, object privateMembers)
		{
			// Only normal creates the cut-in and runs the base setup. reverse does nothing on
			// entry.
			if(this == normal)
			{
				CGizmoManager.instance.create(CStateCutIn.hyuga, Vector2.Zero);
				base.setup(entity, privateMembers);
			}	// if
		}

		/// <summary>
		/// 従来の方法で状態を描画します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(
			brarozo.nineball.entity.CVariableOwner entity,
			object privateMembers, GameTime gameTime)
		{
			// Brightness follows the entity counter. With fadeIn, counter 50 gives 100, and from
			// 128 on it stays at 255.
			byte l = getBright.Invoke(entity.counter);
			// The 0x400 (1024) square is scaled by 0.625 to 640 × 640, centred on the frame.
			sprite.add(texture,
				CFrame.instance.centerV2,
				brarozo.nineball.data.EAlign.CENTER,
				brarozo.nineball.data.EAlign.CENTER,
				new Rectangle(0, 0, 0x400, 0x400),
				new Color(l, l, l), 0.0f, new Vector2(0.625f, 0.625f),
				SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
			base.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態の後始末を行います。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(
			brarozo.nineball.entity.CVariableOwner entity,
			object privateMembers, IState nextState)
		{
			// The base teardown is skipped when moving to another CAISpellBG, for example from
			// normal to reverse. It runs only when leaving these backgrounds.
			if(!(nextState is CAISpellBG))
			{
				base.teardown(entity, privateMembers, nextState);
			}	// if
		}

		/// <summary>
		/// The result is min(2c, 255). A negative c would give a negative int that the byte cast
		/// wraps.
		/// </summary>
		private static byte fadeIn(int c) { return (byte)System.Math.Min(c * 2, 0xff); }

		/// <summary>
		/// The counter is ignored and the brightness is always 255.
		/// </summary>
		private static byte full(int c) { return 0xff; }
	}	// class
}	// namespace
