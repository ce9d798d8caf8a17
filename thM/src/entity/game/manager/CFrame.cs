/*
 * Draws the side panel around the play field. It shows a power gauge, a difficulty label, life and
 * bomb icons, and right-aligned numbers for score, hi-score, points and graze. The single instance
 * is built when the type is first used and reads textures from CONTENT and the sprite manager from
 * CGame.sprite, so both must be ready by then. update copies the current values into the fonts and
 * advances a counter that cycles 0 to 179. That counter indexes the precomputed gauge colours.
 * draw queues the frame sprites, then has its own task manager draw the fonts.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity.manager;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.entity.game.manager
{
	/// <summary>
	/// フレーム描画エンティティクラス。唯一のインスタンスを定義します。
	/// </summary>
	internal sealed class CFrame : ITask, IDisposable
	{
		/// <summary>
		/// パワーゲージの色変更間隔。
		/// </summary>
		private const int POWER_ANIME_INTERVAL = 180;

		/// <summary>
		/// スコア等の描画座標 (x, y)。
		/// </summary>
		public readonly Point center = new Point(424, 48);

		/// <summary>
		/// スコア等の描画座標 (x, y)。
		/// </summary>
		public readonly Vector2 centerV2;

		/// <summary>
		/// カウンタ。
		/// </summary>
		/// <remarks>
		/// アイテム等の描画時に使用します。
		/// </remarks>
		private int counter = 0;

		/// <summary>
		/// 当エンティティが描画を受け持つフレーム領域。
		/// </summary>
		public readonly Rectangle fieldArea = new Rectangle(44, 40, 384, 448);

		/// <summary>
		/// フレーム画像。
		/// </summary>
		private readonly Texture2D texFrame;

		/// <summary>
		/// アイテム画像。
		/// </summary>
		private readonly Texture2D texItem;

		/// <summary>
		/// 画像描画マネージャ。
		/// </summary>
		private readonly CSpriteManager sprite;

		/// <summary>
		/// タスクマネージャ。
		/// </summary>
		private readonly CTaskManager taskManager;

		/// <summary>
		/// ハイスコア表示用フォント。
		/// </summary>
		private readonly CFont hiScore;

		/// <summary>
		/// スコア表示用フォント。
		/// </summary>
		private readonly CFont score;

		/// <summary>
		/// 得点表示用フォント。
		/// </summary>
		private readonly CFont points;

		/// <summary>
		/// グレイズ数表示用フォント。
		/// </summary>
		private readonly CFont graze;

		/// <summary>
		/// パワーゲージの色配列(未満時)。
		/// </summary>
		private readonly System.Collections.Generic.List<Color> powerColor;

		/// <summary>
		/// パワーゲージの色配列(MAX時)。
		/// </summary>
		private readonly System.Collections.Generic.List<Color> fullPowerColor;

		/// <summary>
		/// 難易度描画用画像切り出し矩形初期化テーブル。
		/// </summary>
		private readonly Rectangle[] srcRectLevel = new Rectangle[]
		{
			new Rectangle(0, 600, 336, 64),
			new Rectangle(0, 0, 304, 64),
			new Rectangle(0, 300, 320, 64),
			new Rectangle(0, 900, 304, 64),
			new Rectangle(0, 760, 228, 64),
		};

		/// <summary>
		/// フレーム残機数・アイテム表示深度。
		/// </summary>
		private readonly float layerFrameInfo;

		/// <summary>
		/// フレーム用深度。
		/// </summary>
		private readonly float layerFrame;

		/// <summary>
		/// パワーゲージ枠用深度。
		/// </summary>
		private readonly float layerPower;

		#region プロパティ

		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		public static readonly CFrame instance = new CFrame();

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CFrame()
		{
			centerV2 = new Vector2(center.X, center.Y);
			texFrame = CONTENT.texFrame;
			texItem = CONTENT.texDotItem;
			sprite = CGame.sprite;
			// Icons and numbers sit one GAP_TITHE above the frame layer, and the power gauge
			// shares that layer.
			layerFrame = ELayer.frameInfomation.getLayer();
			layerFrameInfo = layerFrame + ELayerExtention.GAP_TITHE;
			layerPower = layerFrameInfo;
			taskManager = new CTaskManager();
			// All four fonts are right-aligned at x 620, only their y differs, and each is added
			// to taskManager so update and draw drive them.
			hiScore = createFont(100F);
			score = createFont(124F);
			points = createFont(250F);
			graze = createFont(274F);
			powerColor = createColors(Color.DarkRed, Color.Red);
			fullPowerColor = createColors(Color.Orange, Color.Yellow);
		}

		/// <summary>
		/// 右欄の数値表示用フォントを生成します。
		/// </summary>
		/// <param name="y">表示位置のY座標。</param>
		/// <returns>フォント。</returns>
		private CFont createFont(float y)
		{
			CFont font = new CFont(CONTENT.texFontTimer);
			font.pos = new Vector2(620F, y);
			font.alignHorizontal = EAlign.FAR;
			font.sprite = sprite;
			font.layer = layerFrameInfo;
			taskManager.Add(font);
			return font;
		}

		/// <summary>
		/// パワーゲージの色配列を生成します。
		/// </summary>
		/// <param name="from">始点の色。</param>
		/// <param name="to">中間点の色。</param>
		/// <returns>色配列。</returns>
		private static System.Collections.Generic.List<Color> createColors(Color from, Color to)
		{
			var result = new System.Collections.Generic.List<Color>();
			for (int i = 0; i < POWER_ANIME_INTERVAL; i++)
			{
				// sin(i*π/180) rises from 0 to 1 at i = 90 and falls back toward 0 at 179, so the
				// colour pulses from `from` to `to` and back over 180 frames.
				result.Add(Color.Lerp(from, to, (float)Math.Sin(i * Math.PI / POWER_ANIME_INTERVAL)));
			}
			return result;
		}

		#endregion

		#region ITask メンバ

		/// <summary>
		/// 更新メソッド。
		/// </summary>
		/// <param name="gameTime">時間情報。</param>
		public void update(GameTime gameTime)
		{
			score.text = CVolatileData.score.ToString();
			hiScore.text = CGame.resultData.data.hiscore.ToString();
			points.text = ((int)CVolatileData.point).ToString();
			graze.text = CVolatileData.graze.ToString();
			taskManager.update(gameTime);
			// The modulo keeps counter inside 0..179, the length of both colour lists.
			counter = (counter + 1) % POWER_ANIME_INTERVAL;
		}

		/// <summary>
		/// 描画メソッド。
		/// </summary>
		/// <param name="gameTime">時間情報。</param>
		public void draw(GameTime gameTime)
		{
			// パワーゲージバー
			int barWidth = (int)(CInterpolate.lerpClampLinear(
				0F, 191F, CPlayer.instance.power, 128F));
			// The pulsing colour switches to the orange-yellow table once power reaches MAXPOWER.
			Color color = CPlayer.instance.power >= CPlayer.MAXPOWER ?
				fullPowerColor[counter] : powerColor[counter];
			// Scales the 1024x768 frame region of the texture onto the 640x480 screen.
			sprite.add(texFrame, new Rectangle(0, 0, 640, 480),
				new Rectangle(0, 0, 1024, 768), Color.White,
				layerFrame, SpriteBlendMode.AlphaBlend);
			// A black backing strip sits slightly below the power layer, so the coloured bar drawn
			// next covers it.
			sprite.add(texFrame, new Rectangle(424, 256, 198, 12),
				new Rectangle(128, 980, 32, 32),
				Color.Black, layerPower - 0.0045454544F, SpriteBlendMode.AlphaBlend);
			// barWidth comes from power through lerpClampLinear with 0, 191 and 128, and the bar
			// fills from x 431.
			sprite.add(texFrame, new Rectangle(431, 256, barWidth, 12),
				new Rectangle(128, 980, 32, 32), color, layerPower, SpriteBlendMode.AlphaBlend);
			
			// 難易度ラベル
			if (!(CVolatileData.difficulty.extra()))
			{
				// Skipped for extra difficulties. Otherwise the enum value indexes the five-entry
				// srcRectLevel table, and the label is drawn at 5/8 scale centred on (526, 40).
				sprite.add(texFrame, new Vector2(526F, 40F), EAlign.Center,
					EAlign.Center, srcRectLevel[(int)CVolatileData.difficulty], Color.White,
					0F, new Vector2(5F / 8F), SpriteEffects.None,
					layerFrame + 0.0045454544F, SpriteBlendMode.AlphaBlend);
			}

			// 残機数
			for (int i = CPlayer.instance.life - 1; --i >= 0; )
			{
				// The loop runs from life-2 down to 0, so it draws life-1 icons. For example, life
				// 3 draws two icons at x 488 and 507, and life 1 or less draws none.
				sprite.add(texItem, new Vector2(488F + i * 19F, 175F), EAlign.Center,
					EAlign.Center, new Rectangle(0, 0, 16, 16), Color.White,
					layerFrameInfo, SpriteBlendMode.AlphaBlend);
			}

			// ボム残機数
			for (int i = CPlayer.instance.bomb; --i >= 0; )
			{
				// Draws one icon per bomb in the next 19 px cell of the item texture, on a second
				// row.
				sprite.add(texItem, new Vector2(488F + i * 19F, 212F), EAlign.Center,
					EAlign.Center, new Rectangle(19, 0, 16, 16), Color.White,
					layerFrameInfo, SpriteBlendMode.AlphaBlend);
			}

			// Fonts are drawn after the panel sprites.
			taskManager.draw(gameTime);
		}

		#endregion

		#region IDisposable メンバ

		/// <summary>
		/// 破棄メソッド。
		/// </summary>
		public void Dispose()
		{
			// Only the colour counter is reset; the fonts and task manager stay for reuse by the
			// singleton.
			counter = 0;
		}

		#endregion

	}	// CFrame {}

}	// brarozo.thM.entity.game.manager {}
