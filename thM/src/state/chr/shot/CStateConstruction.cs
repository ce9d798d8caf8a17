/*
 * Shows an enemy shot during its appearing phase. Setup raises the shot's construction flag and
 * teardown lowers it. Each frame draws a cropped dot-seal sprite additively, rotated by the shot's
 * counter.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Linq;

namespace brarozo.thM.state.chr.shot
{
	/// <summary>敵弾の出現中を表わすAIです。</summary>
	internal sealed class CStateConstruction : CState<CShot, object>
	{
		public static readonly IState<CShot, object> instance = new CStateConstruction();
		public const int MAXFRAME = 0;

		private readonly CSpriteManager sprite;
		private readonly Texture2D texture;
		private readonly float layer;

		private CStateConstruction()
		{
			// The sprite manager, texture and layer are looked up once and shared by every shot in
			// this state.
			sprite = CGame.sprite;
			texture = CONTENT.texDotSealTiny;
			layer = ELayer.fieldAdd.getLayer();
		}

		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			entity.construction = true;
		}

		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
		}

		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{
			float max = 1.0f;
			// factor is Min(1, 0), so it is always 0 and the scale passed to the sprite is the
			// same every frame; only the rotation, 0.01 radians per count, changes.
			float factor = MathHelper.Min(max, 0.0f);
			sprite.add(
				texture,
				entity.position,
				EAlign.Center,
				EAlign.Center,
				new Rectangle(48, 56, 48, 48),
				Color.White,
				entity.counter * 0.01f,
				new Vector2(1.0f - CInterpolate.amountOutQuadClamp(factor, max)),
				SpriteEffects.None,
				layer,
				SpriteBlendMode.Additive);
		}

		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			entity.construction = false;
			// The counter is zeroed on leaving, so the next state starts counting from zero.
			entity.resetCounter();
		}
	}
}
