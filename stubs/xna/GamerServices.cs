// XNA 3.1 の GamerServices（サインイン サービス）の代役。MonoGame にはないので型だけを置き、誰もサインインしない。
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
	/// <summary>ゲーマー サービスが使えないときの例外。</summary>
	public class GamerServicesNotAvailableException : Exception { }

	/// <summary>通知の表示位置。</summary>
	public enum NotificationPosition { TopLeft, TopCenter, TopRight, CenterLeft, Center, CenterRight, BottomLeft, BottomCenter, BottomRight }

	/// <summary>スティック入力の感度。</summary>
	public enum ControllerSensitivity { Low, Medium, High }
}
