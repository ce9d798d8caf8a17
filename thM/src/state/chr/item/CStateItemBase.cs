/*
 * Item behaviour shared by every collectible item, used as a per-kind shared state object that
 * many CItem entities run through. setup gives the item its marker colour, hit radius and one
 * life, registers onGetAction, and queues a default movement state when none is set. Each frame
 * the item is disposed once it leaves an enlarged field, and its separate movement AI
 * (entity.aiMove) is updated and drawn after the item's own sprite. Collection is detected in
 * teardown: if the item's life has reached zero, the subclass's onGetAction runs.
 */
namespace brarozo.thM.state.chr.item
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.graphics;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.item.move;

	/// <summary>
	/// アイテムの動作AIのベースクラスです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal abstract class CStateItemBase : CState<CItem, Object>
	{
		/// <summary>
		/// 画面表示領域を返します。
		/// </summary>
		protected readonly Rectangle fieldArea;

		/// <summary>
		/// 画像の矩形情報を返します。
		/// </summary>
		protected readonly Rectangle srcRect;

		/// <summary>
		/// テクスチャを返します。
		/// </summary>
		protected readonly Texture2D texture = CONTENT.texDotItem;

		/// <summary>
		/// マーカーの着色情報を返します。
		/// </summary>
		public readonly Color markerColor;

		/// <summary>
		/// スプライトマネージャを返します。
		/// </summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>
		/// マーカーのレイヤーを返します。
		/// </summary>
		private readonly Single layerMarker = ELayer.item.getLayer();

		/// <summary>
		/// レイヤーを返します。
		/// </summary>
		private readonly Single layerBody = ELayer.item.getLayer();

		/// <summary>
		/// <see cref="CStateItemBase"/>を初期化します。
		/// </summary>
		/// <param name="srcRect">元画像の矩形情報。</param>
		/// <param name="markerColor">マーカーの着色情報。</param>
		protected CStateItemBase(Rectangle srcRect, Color markerColor)
		{
			// srcRect picks the item's body sprite from CONTENT.texDotItem, and markerColor tints
			// the off-screen marker drawn in draw.
			this.srcRect = srcRect;
			this.markerColor = markerColor;
			// Rectangle is a struct, so area is a copy and changing it leaves
			// CFrame.instance.fieldArea untouched.
			Rectangle area = CFrame.instance.fieldArea;
			// Inflate grows each side by the amounts given, so the area is 20 wider and 576
			// taller. A field at (0,0,W,H) becomes (-10,-288,W+20,H+576).
			area.Inflate(10, 288);
			// Moving the area up by 128 gives 416 of margin above the field and 160 below. A field
			// at (0,0,W,H) ends as (-10,-416,W+20,H+576), so items thrown high above the field
			// stay alive.
			area.Y -= 128;
			fieldArea = area;
		}

		/// <summary>
		/// 実行の初期化を行います。
		/// </summary>
		public override void setup(CItem entity, Object privateMembers)
		{
			// A movement state chosen by the spawner is kept; only an item with none gets the
			// default.
			if (entity.aiMove.nextState == null)
			{
				entity.aiMove.nextState = CStateItemFallDown.upAndFall;
			}
			entity.markerColor = markerColor;
			// Hit radius 16 and a single life point mean one successful pickup drops life to zero,
			// which is what teardown checks.
			entity.hitArea = 16.0f;
			entity.maxLife = 1;
			// The subclass's pickup action is stored on the entity so it can also be run without
			// going through teardown.
			entity.onGetAction = onGetAction;
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CItem entity, Object privateMembers, GameTime gameTime)
		{
			Vector2 position = entity.position;
			// The position is truncated to integers for the test. Disposing does not skip the rest
			// of this frame, so aiMove still updates once more.
			if (!fieldArea.Contains((Int32)position.X, (Int32)position.Y)) entity.Dispose();
			entity.aiMove.update(gameTime);
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public override void draw(CItem entity, Object privateMembers, GameTime gameTime)
		{
			// Nothing is drawn for the item while a state change is pending, though aiMove is
			// still drawn below.
			if (entity.nextState == null)
			{
				Vector2 pos = entity.position;
				// Above y = 12 the item is assumed to be hard to see, so a 10x10 marker tinted
				// with the item colour is pinned at y = 20 at the same x.
				if (pos.Y < 12.0f)
				{
					sprite.add(texture, new Vector2(pos.X, 20.0f), EAlign.center, EAlign.center,
						new Rectangle(114, 0, 10, 10), entity.markerColor,
						layerMarker, SpriteBlendMode.AlphaBlend);
				}
				// The body is always drawn white (untinted); layerGap offsets each item's depth
				// from the shared item layer.
				sprite.add(texture, pos,
					EAlign.center, EAlign.center, srcRect, Color.White, layerBody + entity.layerGap,
					SpriteBlendMode.AlphaBlend);
			}
			entity.aiMove.draw(gameTime);
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		public override void teardown(CItem entity, Object privateMembers, IState nextState)
		{
			// Life at or below zero marks the item as collected rather than just removed, so only
			// then is the pickup action run.
			if (entity.life <= 0)
			{
				onGetAction();
			}
		}

		/// <summary>
		/// 獲得時の動作を実行します。
		/// </summary>
		public abstract void onGetAction();
	}
}
