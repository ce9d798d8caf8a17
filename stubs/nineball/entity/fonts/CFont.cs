// 作者のフレームワーク brarozo.nineball の代役（文字列スプライト）。ゲームの呼び出し方から書いたもの。
using brarozo.nineball.data;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.state.fonts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.nineball.entity.fonts
{
	/// <summary>
	/// 文字列の先頭から末尾へ変化する値。値は limit1 から limit2 の範囲に収めます。
	/// </summary>
	public sealed class CGradation
	{
		public float start, end, limit1 = float.MinValue, limit2 = float.MaxValue;

		public CGradation(float value) { set(value); }

		/// <summary>先頭と末尾を同じ値にします。</summary>
		public void set(float value) { start = end = value; }

		/// <summary>位置 amount (0～1) での値を取得します。</summary>
		public float at(float amount)
		{
			return MathHelper.Clamp(MathHelper.Lerp(start, end, amount), limit1, limit2);
		}

		public static implicit operator CGradation(float value) { return new CGradation(value); }
	}

	/// <summary>
	/// スプライトマネージャを通して文字列を描くエンティティ。
	/// </summary>
	public class CFont : CEntity
	{
		public SpriteFont font;
		public string text = string.Empty;
		public Vector2 pos;
		public Vector2 scale = Vector2.One;
		public Color color = Color.White;
		public float layer;
		public CSpriteManager sprite;
		public EAlign alignHorizontal, alignVertical;

		/// <summary>文字ごとに色を先頭から末尾へ変化させるかどうか。</summary>
		public bool gradationMode = true;

		/// <summary>正の値なら毎フレーム 0 まで減る残り時間。負の値は停止中。</summary>
		public int timer = -1;

		/// <summary>不透明度・青・緑 (0～255、color に掛ける) と横の拡大率。</summary>
		public CGradation colorAlpha = 255f, colorBlue = 255f, colorGreen = 255f, scaleX = 1f;

		public CFont(SpriteFont font) : base(CStateGradation.instance)
		{
			this.font = font;
		}

		public override void update(GameTime gameTime)
		{
			base.update(gameTime);
			if (timer > 0)
			{
				timer--;
			}
		}

		private Color colorAt(float amount)
		{
			return new Color(color.R, (int)(color.G * colorGreen.at(amount) / 255f),
				(int)(color.B * colorBlue.at(amount) / 255f), (int)(color.A * colorAlpha.at(amount) / 255f));
		}

		/// <summary>文字列を描画要求します。gradation が真で gradationMode なら文字ごとに色を変えます。</summary>
		internal void drawText(bool gradation)
		{
			if (sprite == null || font == null || string.IsNullOrEmpty(text))
			{
				return;
			}
			Vector2 size = font.MeasureString(text);
			Vector2 origin = new Vector2(size.X * (int)alignHorizontal, size.Y * (int)alignVertical) * 0.5f;
			Vector2 s = new Vector2(scale.X * scaleX.at(0f), scale.Y);
			if (!gradation || !gradationMode || text.Length < 2)
			{
				sprite.add(font, text, pos, colorAt(0f), 0f, origin, s, SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
				return;
			}
			int lineStart = 0, line = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					lineStart = i + 1;
					line++;
					continue;
				}
				Vector2 o = origin - new Vector2(font.MeasureString(text.Substring(lineStart, i - lineStart)).X, line * font.LineSpacing);
				sprite.add(font, text[i].ToString(), pos, colorAt(i / (text.Length - 1f)), 0f, o, s,
					SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
			}
		}
	}
}

namespace brarozo.nineball.state.fonts
{
	using brarozo.nineball.entity.fonts;

	/// <summary>
	/// 文字列を一色で描く既定の状態。colorAlpha 等の先頭の値を掛けます。
	/// </summary>
	public sealed class CStateDefault : CState<CFont, object>
	{
		public static readonly IState<CFont, object> instance = new CStateDefault();

		public override void draw(CFont entity, object privateMembers, GameTime gameTime)
		{
			entity.drawText(false);
		}
	}

	/// <summary>
	/// 文字ごとに色を変化させて描く状態。
	/// </summary>
	public sealed class CStateGradation : CState<CFont, object>
	{
		public static readonly IState<CFont, object> instance = new CStateGradation();

		public override void draw(CFont entity, object privateMembers, GameTime gameTime)
		{
			entity.drawText(true);
		}
	}
}
