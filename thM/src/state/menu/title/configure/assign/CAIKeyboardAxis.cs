/*
 * Assignment step that lets the player choose which keyboard keys move, cursor keys or numpad. The
 * item order matches axisList, so the highlighted index maps directly to the code stored in
 * CAssignBuffer.assignKeyboard[0]. Confirming either item continues to the keyboard button
 * assignment screen.
 */
namespace brarozo.thM.state.menu.title.configure.assign
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.state.menu.core;

	/// <summary>
	/// 設定画面:アサイン設定(キーボード軸)のAIです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification = "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CAIKeyboardAxis : CAIStateBase
	{
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState<CEntity, Object> instance = new CAIKeyboardAxis();

		/// <summary>
		/// キーボードで使用可能な軸の一覧を表します。
		/// </summary>
		private readonly Int32[] axisList = { -3, -2 };

		/// <summary>
		/// The first item goes with axis code -3 and the second with -2, both leading on to
		/// CAIKeyboardButton.
		/// </summary>
		private CAIKeyboardAxis() : base(new SData[] {
			new SData { caption = "Cursor keys", description = "Move with the cursor keys.", next = CAIKeyboardButton.instance },
			new SData { caption = "Numpad", description = "Move with numpad 8, 2, 4 and 6.", next = CAIKeyboardButton.instance } }) { }

		/// <summary>
		/// <see cref="CAIKeyboardAxis"/>を初期化します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="privateMembers">状態ごとの実行データ。</param>
		public override void setup(CEntity entity, Object privateMembers)
		{
			// Slot 0 of the keyboard assignment buffer holds the current movement axis code.
			Int32 old = CAssignBuffer.assignKeyboard[0];
			// The cursor starts on the current setting; a code not in axisList gives -1.
			selected = Array.FindLastIndex(axisList, (Int32 v) => (v == old));
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// キー入力によって動作を変更します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="privateMembers">状態ごとの実行データ。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CEntity entity, Object privateMembers, GameTime gameTime)
		{
			// CAIInput.instance is passed to defaultUpdate; when it returns a positive value, the
			// highlighted axis code is written to the buffer.
			if (defaultUpdate(entity, CAIInput.instance) > 0)
			{
				CAssignBuffer.assignKeyboard[0] = axisList[selected];
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
