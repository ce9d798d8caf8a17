using System;
using brarozo.nineball.entity;
using brarozo.thM.data;
using Microsoft.Xna.Framework;

namespace brarozo.thM.entity.game.flyweight.chr
{
	/// <summary>
	/// アイテムを表すクラスです。
	/// </summary>
	internal sealed class CItem : CCharacter
	{
		/// <summary>
		/// 移動を制御するAIの振る舞いを取得します。
		/// </summary>
		public readonly CEntity aiMove;

		/// <summary>
		/// 画面外マーカーの着色情報を取得または設定します。
		/// </summary>
		public Color markerColor;

		/// <summary>
		/// 獲得時の動作を取得または設定します。
		/// </summary>
		public Action onGetAction;

		/// <summary>
		/// <see cref="CItem"/>の新しいインスタンスを初期化します。
		/// </summary>
		public CItem()
		{
			animationSprite.layer = ELayer.item.getLayer();
			aiMove = new CEntity(null, this);
		}

		/// <summary>
		/// 廃棄します。
		/// </summary>
		public override void Dispose()
		{
			// The move entity is disposed before the base.
			aiMove.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// 体力を0にして、獲得状態（状態の終了）に遷移させます。
		/// </summary>
		public override void kill()
		{
			// The item is disposed right after base.kill, so it stops being in use within the same
			// call.
			base.kill();
			Dispose();
		}
	}
}
