/*
 * A Yes/No confirmation menu in which two shared instances of one class, told apart by reference,
 * reset settings. When Yes is confirmed, preference data is reset and saved and input and audio
 * settings are reapplied. The all instance also resets and saves result data. Confirming No or
 * cancelling changes nothing, and every exit returns to CAIConfigureRoot.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.font.menu;
using brarozo.thM.state.menu.core;

namespace brarozo.thM.state.menu.title.configure
{
	/// <summary>
	/// 構成初期化を確認するAIの状態を実装します。
	/// </summary>
	internal sealed class CAIResetConfirm : CAIStateBase
	{
		#region フィールド
		/// <summary>
		/// 項目 構成初期化のインスタンス
		/// </summary>
		public static readonly IState<CEntity, object> configure = new CAIResetConfirm();
		/// <summary>
		/// 項目 全初期化のインスタンス
		/// </summary>
		public static readonly IState<CEntity, object> all = new CAIResetConfirm();

		/// <summary>
		/// Option order fixes the indices: 0 is Yes and 1 is No, which update tests through
		/// selected.
		/// </summary>
		private CAIResetConfirm() : base(new SData[] {
			new SData { caption = "Yes", description = "Reset now." },
			new SData { caption = "No", description = "Keep the current data." } }) { }
		#endregion

		#region メソッド
		#region 更新関連
		#region setup
		/// <summary>
		/// 状態の開始時に実行する処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		public override void setup(
			CEntity entity, object privateMembers)
		{
			// The cursor starts on No, so an immediate confirm keeps the current data.
			selected = 1;
			base.setup(entity, privateMembers);
		}
		#endregion

		#region update
		/// <summary>
		/// 状態の更新処理です。
		/// </summary>
		/// <param name="entity">状態を実行するインスタンス</param>
		/// <param name="privateMembers">状態を実行するインスタンスの非公開メンバー</param>
		/// <param name="gameTime">フレーム時間</param>
		public override void update(
			CEntity entity, object privateMembers, GameTime gameTime)
		{
			int next = checkInput();
			if(next > 0)
			{
				// 決定
				CGame.se.play(seEnterAssetName);
				// This is set before the selected test, so both Yes and No go back to the
				// configure root.
				entity.nextState = CAIConfigureRoot.instance;
				if(selected == 0)
				{
					CGame.preferenceData.data.reset();
					CGame.preferenceData.save();
					scene.initialize.CAIInput.apply();
					scene.initialize.CAIAudio.setVolume();
					// Reference identity picks the variant: configure resets only preferences,
					// while all also resets results.
					if(this == all)
					{
						CGame.resultData.data.reset();
						CGame.resultData.save();
					}
				}
				remove(true);
			}
			else if(next < 0)
			{
				// キャンセル
				CGame.se.play(seCancelAssetName);
				entity.nextState = CAIConfigureRoot.instance;
				remove(false);
			}
			base.update(entity, privateMembers, gameTime);
		}
		#endregion
		#endregion
		#endregion
	}
}
