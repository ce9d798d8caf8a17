/*
 * Assigns legacy game pad buttons by stepping through the heading rows in order. Each newly
 * pressed button index is stored in the assignment buffer for the current row, and then the cursor
 * moves on. After the last row it waits until the entity counter reaches 100, then commits the
 * buffer and saves preferences. If the system guide opens, it rolls the buffer back instead.
 * Either way it returns to CAIInput.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.input.low;
using brarozo.nineball.state;
using brarozo.nineball.util.storage;
using brarozo.thM.data;
using brarozo.thM.entity.menu;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;
using brarozo.thM.core;

namespace brarozo.thM.state.menu.title.configure.assign
{
	/// <summary>
	/// 旧式ゲームパッドのボタン入力詳細項目のAIです。
	/// </summary>
	internal sealed class CAILegacyGamePadButton : CAIConfigureBase
	{
		/// <summary>
		/// ひとつだけのインスタンス。
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAILegacyGamePadButton();

		private CAILegacyGamePadButton() : base( assignData ) { input = CInput.instance.legacy.lowerInput; }

		/// <summary>
		/// DirectInput入力処理。
		/// </summary>
		private readonly CLegacyInput input;

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバー。</param>
		public override void setup( CEntity entity, object privateMembers )
		{
			selected = 0;
			reflesh();
			base.setup( entity, privateMembers );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">説明付きプライベートメンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update( CEntity entity, object privateMembers, GameTime gameTime )
		{
			if( CGuideWrapper.instance.IsVisible )
			{
				CAssignBuffer.rollback();
				CGame.se.play( EAudioIndexExtension.getAsset( EAudioIndex.cancel00 ) );
				entity.nextState = CAIInput.instance;
				remove( false );
			}

			// Row selected maps to buffer slot selected + 1, and slot 0 is never written here.
			// Rows remain while selected + 1 is below the heading count.
			if( selected + 1 < headingList.Count )
			{
				// GamePad : Buttons
				var state = input.nowInputState;
				byte[] nowButtons = state.GetButtons();
				byte[] prevButtons = input.prevInputState.GetButtons();
				int index = nowButtons.Length;
				while( --index >= 0 )
				{
					// A button counts as pressed only on the frame its value rises above the
					// previous frame's, so a held button is assigned once.
					if( nowButtons[index] - prevButtons[index] > 0 )
					{
						CAssignBuffer.assignLegacyGamePad[selected + 1] = index;
						CGame.se.play( EAudioIndexExtension.getAsset( EAudioIndex.ok00 ) );
						headingList[selected++].selected = false;
						headingList[selected].selected = true;
						reflesh();
						if( selected + 1 >= headingList.Count )
						{
							// Resetting the counter starts the wait of 100 counts that the else
							// branch needs before it commits.
							entity.resetCounter();
						}
						break;
					}
				}
			}
			else if( entity.counter >= 100 )
			{
				CGame.se.play( EAudioIndexExtension.getAsset( EAudioIndex.cancel00 ) );
				entity.nextState = CAIInput.instance;
				remove( false );
				CAssignBuffer.commit();
				CGame.preferenceData.save();
			}
			mgrMenuTask.update( gameTime );
		}

		/// <summary>
		/// 当状態に変わったときに呼ばれるメソッドです。
		/// </summary>
		/// <param name="entity">当AIを使用中のインスタンス。</param>
		protected override void onEnter( CEntity entity )
		{
		}

		/// <summary>
		/// 登録したキーコードを表示文字列へ反映します。
		/// </summary>
		private void reflesh()
		{
			int[] assign = CAssignBuffer.assignLegacyGamePad;
			int index = assign.Length;
			// The loop stops before slot 0, so slot n shows in value row n - 1; for example, a
			// buffer of length 5 fills rows 3 down to 0 from slots 4 down to 1.
			while( --index > 0 )
			{
				values[index - 1].text = assign[index].ToString();
			}
		}
	}
}
