/*
 * Builds the device selection menu with one entry per EDevice value, each leading to the axis
 * assignment state for its device kind. On setup it locks entries whose device is not enabled in
 * the preference flags or, for non-keyboard devices, not connected right now. It then discards any
 * pending assignments and hands off to the base menu setup.
 */
using System;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.input;
using brarozo.nineball.state;
using brarozo.nineball.state.manager.task;
using brarozo.nineball.util;
using brarozo.thM.data.durable;
using brarozo.thM.entity.menu;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using brarozo.thM.core;

namespace brarozo.thM.state.menu.title.configure.assign
{
	/// <summary>
	/// デバイス選択項目のAIです。
	/// </summary>
	internal sealed class CAIDevice : CAIStateBase
	{
		/// <summary>
		/// ひとつだけのインスタンス。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIDevice();

		/// <summary>
		/// デバイスごとの項目を設定します。
		/// </summary>
		private CAIDevice() : base( Array.ConvertAll( ( EDevice[] )Enum.GetValues( typeof( EDevice ) ), d => new SData {
			caption = d.ToString(), description = "Assign the buttons of this device.",
			next = d == EDevice.keyboard ? CAIKeyboardAxis.instance : d == EDevice.legacy_gamepad ? CAILegacyGamePadAxis.instance : CAIGamePadAxis.instance } ) ) { }

		/// <summary>
		/// デバイスである列挙値の配列。
		/// </summary>
		private readonly EDevice[] devices = ( EDevice[] )Enum.GetValues( typeof( EDevice ) );

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバー。</param>
		public override void setup( CEntity entity, object privateMembers )
		{
			CPreferenceData prefData = CGame.preferenceData.data;
			int index = devices.Length;
			while( --index >= 0 )
			{
				EDevice item = devices[index];
				// activeDevice is treated as a set of bit flags, and the entry is locked unless
				// all of this device's bits are present.
				if( ( prefData.activeDevice & item ) != item )
				{
					lockedList.Add( index );
					// Moves the cursor one entry forward so it does not start on a locked item.
					if( index == selected ) { ++selected; }
				}
				if( item != EDevice.keyboard )
				{
					GamePadState padState = GamePad.GetState( PlayerIndex.One );
					// GamePad checks the first player's pad connection. Every other non-keyboard
					// device counts as connected when at least one legacy input is listed.
					bool isConnected = item == EDevice.GamePad ? padState.IsConnected : CLegacyInputCollection.instance.inputList.Count > 0;
					if( !isConnected )
					{
						lockedList.Add( index );
						if( index == selected ) { ++selected; }
					}
				}
			}
			// Drops pending assignments before the menu is shown, so a new assignment session
			// starts from the stored values.
			CAssignBuffer.rollback();
			base.setup( entity, privateMembers );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバ。</param>
		/// <param name="gameTime">1フレームあたりのゲーム時間。</param>
		public override void update( CEntity entity, object privateMembers, GameTime gameTime )
		{
			defaultUpdate( entity, CAIInput.instance );
			base.update( entity, privateMembers, gameTime );
		}
	}
}
