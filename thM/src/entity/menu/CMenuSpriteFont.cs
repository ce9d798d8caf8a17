/*
 * Builds a menu item label drawn on the game's shared sprite at the window-information layer,
 * starting in the wait state. It tracks selection with the counter value at the last change and
 * greys out locked items. Once the timer runs down to zero, it switches itself to the empty state.
 */
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.state.font.menu;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.entity.menu
{
	/// <summary>
	/// メニュー項目の文字列スプライトです。
	/// </summary>
	internal sealed class CMenuSpriteFont : CFont
	{
		/// <summary>
		/// 選択されているかどうか。
		/// </summary>
		private bool m_selected;

		/// <summary>
		/// CMenuSpriteFont クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="font">フォント。</param>
		/// <param name="text">表示する文字列。</param>
		public CMenuSpriteFont(SpriteFont font, string text)
			: base(font)
		{
			this.text = text;
			sprite = CGame.sprite;
			layer = data.ELayerExtention.getLayer(data.ELayer.windowInfomation);
			// Queued rather than immediate, so the wait state begins with the next state change.
			nextState = CStateWait.instance;
		}

		/// <summary>
		/// 選択状態が最後に変わったときのカウンタ値を取得します。
		/// </summary>
		public int lastSelectChangedTime { get; private set; }

		/// <summary>
		/// 選択されているかどうかを取得または設定します。
		/// </summary>
		public bool selected
		{
			get { return m_selected; }
			set
			{
				// Only a real change stamps the time, so assigning the same value every frame
				// keeps the stamp from the first change.
				if (m_selected != value)
				{
					m_selected = value;
					lastSelectChangedTime = counter;
				}
			}
		}

		/// <summary>
		/// 選択できない項目かどうかを設定します。選択できない項目は灰色で表示します。
		/// </summary>
		public bool locked
		{
			// Write-only: it directly overwrites the colour, so any colour set earlier is lost.
			set { color = value ? Color.Gray : Color.White; }
		}

		/// <summary>
		/// 更新処理を行います。退場の時間が尽きたら空の状態に移ります。
		/// </summary>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(GameTime gameTime)
		{
			// The base update runs first, so the timer checked next is this frame's value.
			base.update(gameTime);
			if (timer == 0)
			{
				// Queues the empty state whenever the timer reads 0 after the update.
				nextState = CState.empty;
			}
		}
	}
}
