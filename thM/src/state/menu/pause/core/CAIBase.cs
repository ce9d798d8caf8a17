/*
 * Base for pause menus. On setup it starts a half fade on its own fade entity and then updates
 * that entity every frame. Each draw covers the field with a dark overlay at the static alpha
 * before drawing the menu items.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.menu.core;

namespace brarozo.thM.state.menu.pause.core
{
	/// <summary>
	/// 一時停止中のメニューの基底です。ゲーム画面を暗くするフェードを持ちます。
	/// </summary>
	abstract class CAIBase : CAIStateBase
	{
		/// <summary>
		/// ゲーム画面を覆う暗さ (0 で透明、1 で真っ暗)。
		/// </summary>
		public static float alpha;

		/// <summary>
		/// フェード開始時の暗さ。
		/// </summary>
		public float startAlpha;

		/// <summary>
		/// 暗さのフェードを行うAI。
		/// </summary>
		protected readonly CEntity aiFade;

		/// <summary>
		/// ゲーム画面を覆う画像。
		/// </summary>
		private static Texture2D texture;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="data">メニュー項目。</param>
		protected CAIBase(SData[] data) : base(data)
		{
			// Each menu owns a fade entity that carries the menu itself as its private members.
			aiFade = new CEntity(null, this);
		}

		/// <summary>
		/// 画面を半分暗くしつつ項目を表示します。
		/// </summary>
		public override void setup(CEntity entity, object privateMembers)
		{
			// Set before the base setup, so the dimming starts together with the items.
			aiFade.nextState = CAIFade.fadeoutHalf;
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// フェードと項目を更新します。
		/// </summary>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			aiFade.update(gameTime);
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// ゲーム画面を暗くし、項目を描画します。
		/// </summary>
		public override void draw(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// Created on the first draw, when the graphics device is available. It is a single
			// white pixel, stretched over the field and tinted black.
			if(texture == null)
			{
				texture = new Texture2D(CGame.instance.GraphicsDevice, 1, 1);
				texture.SetData(new[] { Color.White });
			}
			// alpha is static, so every pause menu shares one darkness value and it carries over
			// from one menu to the next.
			CGame.sprite.add(texture, CFrame.instance.fieldArea, texture.Bounds,
				new Color(Color.Black, alpha), ELayer.window.getLayer(), SpriteBlendMode.AlphaBlend);
			base.draw(entity, privateMembers, gameTime);
		}
	}
}
