using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.entity.game.manager
{
	/// <summary>
	/// アニメーション定義に従ってコマを切り替えながら描画するスプライトです。
	/// 状態には所有キャラクターが非公開メンバとして渡されます。
	/// </summary>
	internal sealed class CAnimationSprite : CEntity
	{
		/// <summary>描画管理クラス。</summary>
		public CSpriteManager sprite;

		/// <summary>テクスチャ。</summary>
		public Texture2D texture;

		/// <summary>描画レイヤー。</summary>
		public float layer;

		/// <summary>表示位置。</summary>
		public Vector2 position;

		/// <summary>回転角度。</summary>
		public float rotate;

		/// <summary>拡大率。</summary>
		public Vector2 scale;

		/// <summary>反転効果。</summary>
		public SpriteEffects effect;

		/// <summary>
		/// CAnimationSprite クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="owner">所有キャラクター。</param>
		public CAnimationSprite(CCharacter owner)
			: base(null, owner)
		{
		}

		/// <summary>アニメーション定義を取得します。</summary>
		public CAnimationSpriteData data { get; private set; }

		/// <summary>現在のコマ番号を取得します。</summary>
		public int index { get; private set; }

		/// <summary>現在のコマに入ったときのカウンタ値を取得します。</summary>
		public int frameStart { get; private set; }

		/// <summary>
		/// アニメーション定義を設定します。
		/// </summary>
		/// <param name="data">アニメーション定義。</param>
		public void setData(CAnimationSpriteData data)
		{
			this.data = data;
			// Restarts at frame 0 so an index from the previous data is never used against new
			// data.
			gotoFrame(0);
		}

		/// <summary>
		/// 指定した動作のキーフレームから再生します。
		/// </summary>
		/// <param name="action">動作。</param>
		public void gotoAndPlay(EAction action)
		{
			// The action's integer value indexes keyFrames. data must be set first, because it is
			// null after Dispose or before setData.
			gotoFrame(data.keyFrames[(int)action]);
		}

		/// <summary>
		/// 指定したコマへ移ります。
		/// </summary>
		/// <param name="index">コマ番号。</param>
		public void gotoFrame(int index)
		{
			this.index = index;
			// Time spent in the current frame is counter minus frameStart.
			frameStart = counter;
		}

		/// <summary>
		/// アニメーション定義を外し、空の状態にします。
		/// </summary>
		public override void Dispose()
		{
			// After this, gotoAndPlay cannot run until setData is called again.
			data = null;
			base.Dispose();
		}
	}
}
