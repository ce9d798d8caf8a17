/*
 * Single shared input helper that sets the default assignment when constructed and passes
 * force-feedback requests to the gamepad and legacy devices, but only when the player's preference
 * allows force feedback.
 */
namespace brarozo.thM.core
{
	using brarozo.nineball.data.input;
	using brarozo.nineball.util.collection.input;

	/// <summary>
	/// 入力制御クラス
	/// </summary>
	internal sealed class CInput : CInputHelper
	{
		/// <summary>
		/// このクラスのインスタンスを取得します。
		/// </summary>
		public static readonly CInput instance = new CInput();
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CInput()
		{
			collection.setDefaultAssign(8);
		}
		/// <summary>
		/// フォースフィードバックを実行します。
		/// </summary>
		/// <param name="forceData">フォースフィードバック情報</param>
		public void startForce(SForceData forceData)
		{
			// When the preference is off, the request is dropped and nothing is kept for later.
			if (CGame.preferenceData.data.isEnabledForceFeedback)
			{
				// Each device is checked on its own, so the force data reaches both when both are
				// present and neither when both lower inputs are null.
				if (gamePad.lowerInput != null)
				{
					gamePad.lowerInput.force = forceData;
				}
				if (legacy.lowerInput != null)
				{
					legacy.lowerInput.force = forceData;
				}
			}
		}
	}
}
