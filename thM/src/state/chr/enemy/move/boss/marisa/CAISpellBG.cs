/*
 * Spell-card background for this boss. Setup spawns its cut-in gizmo and then runs the base setup,
 * and draw queues a slowly spinning texture centred in the frame before running the base draw. The
 * texture is read once in the constructor and shared by all entities using the single instance.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.gizmo.cutin;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// AI: このボスのスペルカード背景
	/// </summary>
	internal sealed class CAISpellBG : CAISpellBGBase {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly CAISpellBGBase instance = new CAISpellBG();

		/// <summary>
		/// 背景テクスチャのキャッシュ
		/// </summary>
		private readonly Texture2D texture;

		/// <summary>
		/// CAISpellBG のインスタンスを初期化します。
		/// </summary>
		public CAISpellBG()
			: base(50) {
			texture = CONTENT.texSpellBGMarisa;
		}

		/// <summary>
		/// 状態が開始したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:IShotAI が渡されます。</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			CGizmoManager.instance.create(CStateCutIn.marisa, Vector2.Zero);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ群。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:IShotAI が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// The rotation is -0.01 radians per counter step, so the image turns a full circle
			// about every 628 counts. The 1024-pixel source drawn at 0.625 scale covers 640
			// pixels, and the layer is looked up on each call.
			sprite.add(texture, CFrame.instance.centerV2,
				EAlign.Center, EAlign.Center, new Rectangle(0, 0, 1024, 1024),
				Color.White, -entity.counter * 0.01f, new Vector2(0.625f),
				SpriteEffects.None, ELayer.background.getLayer(),
				SpriteBlendMode.AlphaBlend);
			base.draw(entity, privateMembers, gameTime);
		}
	}
}
