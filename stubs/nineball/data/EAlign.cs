// 作者のフレームワーク brarozo.nineball の代役（配置）。ゲームの呼び出し方から書いたもの。
namespace brarozo.nineball.data
{
	/// <summary>
	/// 配置の基準（手前・中央・奥）。版ごとに違う綴りはすべて同じ値の別名です。
	/// </summary>
	public enum EAlign
	{
		NEAR, CENTER, FAR,
		LEFT = NEAR, TOP = NEAR, left = NEAR, top = NEAR, topLeft = NEAR, LeftTop = NEAR, origin = NEAR, In = NEAR, y_top = NEAR,
		Center = CENTER, center = CENTER, middle = CENTER, crossCenter = CENTER, horizontalCenter = CENTER, verticalCenter = CENTER, x_center = CENTER,
		RIGHT = FAR, BOTTOM = FAR, RightBottom = FAR, Out = FAR, end = FAR,
	}
}
