// 作者のフレームワーク brarozo.nineball の代役（スプライトの一括描画）。ゲームの呼び出し方から書いたもの。
using System;
using System.Collections.Generic;
using brarozo.nineball.data;
using brarozo.nineball.util.resolution;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.nineball.entity.graphics
{
	/// <summary>
	/// スプライトと文字の描画要求を溜め、描画時にレイヤー値の小さい順（大きいほど手前）にまとめて描きます。
	/// </summary>
	public sealed class CSpriteManager : ITask, IDisposable
	{
		/// <summary>描画要求。</summary>
		private struct SRequest
		{
			public Texture2D texture;
			public SpriteFont font;
			public string text;
			public Rectangle? dst;
			public Rectangle? src;
			public Vector2 pos, origin, scale;
			public Color color;
			public float rotation, layer;
			public SpriteEffects effects;
			public BlendState blend;
			public SamplerState sampler;
			public int order;
		}

		private readonly List<SRequest> requests = new List<SRequest>();

		/// <summary>描画に使うスプライトバッチ。</summary>
		public SpriteBatch spriteBatch { get; set; }

		/// <summary>ゲームの座標系から画面への変換。</summary>
		public IResolution resolution { get; set; }

		private void add(SRequest r, float layer, SpriteBlendMode blend, SamplerState sampler)
		{
			r.layer = layer;
			r.blend = blend.ToBlendState();
			r.sampler = sampler;
			r.order = requests.Count;
			requests.Add(r);
		}

		/// <summary>テクスチャの一部を矩形に描画します。</summary>
		public void add(Texture2D texture, Rectangle dst, Rectangle src, Color color, float layer, SpriteBlendMode blend)
		{
			add(new SRequest { texture = texture, dst = dst, src = src, color = color }, layer, blend, SamplerState.LinearClamp);
		}

		/// <summary>テクスチャの一部を位置と配置を指定して描画します。</summary>
		public void add(Texture2D texture, Vector2 pos, EAlign alignHorizontal, EAlign alignVertical, Rectangle src,
			Color color, float layer, SpriteBlendMode blend)
		{
			add(texture, pos, alignHorizontal, alignVertical, src, color, 0f, Vector2.One, SpriteEffects.None, layer, blend);
		}

		/// <summary>テクスチャの一部を位置・配置・回転・拡大率を指定して描画します。</summary>
		public void add(Texture2D texture, Vector2 pos, EAlign alignHorizontal, EAlign alignVertical, Rectangle src,
			Color color, float rotation, Vector2 scale, SpriteEffects effects, float layer, SpriteBlendMode blend)
		{
			add(texture, pos, alignHorizontal, alignVertical, src, color, rotation, scale, TextureAddressMode.Clamp, effects, layer, blend);
		}

		/// <summary>テクスチャの一部を、テクスチャのアドレス モードも指定して描画します。</summary>
		public void add(Texture2D texture, Vector2 pos, EAlign alignHorizontal, EAlign alignVertical, Rectangle src,
			Color color, float rotation, Vector2 scale, TextureAddressMode address, SpriteEffects effects, float layer, SpriteBlendMode blend)
		{
			Vector2 origin = new Vector2(src.Width * (int)alignHorizontal, src.Height * (int)alignVertical) * 0.5f;
			add(new SRequest { texture = texture, pos = pos, src = src, color = color, rotation = rotation, origin = origin,
				scale = scale, effects = effects }, layer, blend,
				address == TextureAddressMode.Wrap ? SamplerState.LinearWrap : SamplerState.LinearClamp);
		}

		/// <summary>文字列を描画します。</summary>
		public void add(SpriteFont font, string text, Vector2 pos, Color color, float rotation, Vector2 origin,
			Vector2 scale, SpriteEffects effects, float layer, SpriteBlendMode blend)
		{
			add(new SRequest { font = font, text = text, pos = pos, color = color, rotation = rotation, origin = origin,
				scale = scale, effects = effects }, layer, blend, SamplerState.LinearClamp);
		}

		public void update(GameTime gameTime) { }

		/// <summary>溜めた描画要求を、合成モードが続く範囲ごとにまとめて描画します。</summary>
		public void draw(GameTime gameTime)
		{
			requests.Sort((a, b) => a.layer != b.layer ? a.layer.CompareTo(b.layer) : a.order.CompareTo(b.order));
			Matrix matrix = resolution == null ? Matrix.Identity : resolution.matrix;
			BlendState blend = null;
			SamplerState sampler = null;
			foreach (SRequest r in requests)
			{
				if (r.blend != blend || r.sampler != sampler)
				{
					if (blend != null)
					{
						spriteBatch.End();
					}
					blend = r.blend;
					sampler = r.sampler;
					spriteBatch.Begin(SpriteSortMode.Deferred, blend, sampler, DepthStencilState.None, RasterizerState.CullNone, null, matrix);
				}
				if (r.font != null)
				{
					spriteBatch.DrawString(r.font, r.text, r.pos, r.color, r.rotation, r.origin, r.scale, r.effects, 0f);
				}
				else if (r.dst.HasValue)
				{
					spriteBatch.Draw(r.texture, r.dst.Value, r.src, r.color);
				}
				else
				{
					spriteBatch.Draw(r.texture, r.pos, r.src, r.color, r.rotation, r.origin, r.scale, r.effects, 0f);
				}
			}
			if (blend != null)
			{
				spriteBatch.End();
			}
			requests.Clear();
		}

		public void Dispose()
		{
			requests.Clear();
			if (spriteBatch != null)
			{
				spriteBatch.Dispose();
				spriteBatch = null;
			}
		}
	}
}
