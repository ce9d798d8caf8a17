namespace brarozo.thM.entity.game.manager.talk {
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 会話イベントの立ち絵（カットイン）。
	/// 0～1 がプレイヤー側、2 以降が敵側です。
	/// </summary>
	internal sealed class CEventCutin : CEntity {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly CEventCutin[] instance = {
			new CEventCutin(), new CEventCutin(), new CEventCutin(), new CEventCutin()
		};

		/// <summary>
		/// テクスチャ
		/// </summary>
		public ICache texture;

		/// <summary>
		/// 元画像の矩形
		/// </summary>
		public Rectangle srcRect;

		/// <summary>
		/// 色
		/// </summary>
		public Color color;

		/// <summary>
		/// 状態開始時の色
		/// </summary>
		public Color startColor;

		/// <summary>
		/// 位置
		/// </summary>
		public Vector2 position;

		/// <summary>
		/// 状態開始時の位置
		/// </summary>
		public Vector2 startPosition;

		/// <summary>
		/// 描画レイヤー
		/// </summary>
		public float layer;

		/// <summary>
		/// 全立ち絵を画面外の透明な状態に戻します。
		/// </summary>
		public static void reset() {
			// Every slot is disposed and then returned to a known start.
			for (int i = instance.Length; --i >= 0; ) {
				CEventCutin cutin = instance[i];
				cutin.Dispose();
				cutin.texture = null;
				// Transparent, so nothing shows until a talk event sets a colour.
				cutin.color = Color.TransparentWhite;
				// Slots 0 and 1 wait off the left edge at x -128. The others wait at x 512, to the
				// right.
				cutin.position = new Vector2(i < 2 ? -128 : 32 + 480, 512);
			}
		}
	}
}
