/*
 * Draws a rotating spell-card background for a boss and spawns two cut-ins, on top of
 * CAISpellBGBase, which is passed 50 by the constructor. setup creates the coral cut-in and then
 * runs the base setup. update runs the base update first, then adds the oral cut-in at counter 40.
 * draw queues this class's rotating texture on the background layer, then calls mei.CAISpellBG's
 * shared instance with the same entity, so both backgrounds are drawn from one counter. The single
 * static instance serves every entity that uses it, so per-entity timing lives in the entity's
 * counter.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.cutin;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral {
	/// <summary>
	/// ステートクラス：メイオーロスペル背景。
	/// </summary>
	internal sealed class CAISpellBG : CAISpellBGBase {
		#region "fields and properties"

		/// <summary>
		/// メイオーロスペル背景のインスタンス。
		/// </summary>
		public static readonly CAISpellBGBase instance = new CAISpellBG();

		/// <summary>
		/// テクスチャ。
		/// </summary>
		private readonly data.CCache<Texture2D> texture;

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAISpellBG"/>クラスの初期化を行います。
		/// </summary>
		public CAISpellBG() : base(50) {
			texture = CONTENT.texSpellBGOCoral;
		}

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// The coral cut-in is created before the base setup runs, at the origin rather than at
			// the entity's position.
			CGizmoManager.instance.create(CStateCutIn.coral, Vector2.Zero);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			base.update(entity, privateMembers, gameTime);
			// This is an exact match, so the oral cut-in is spawned a single time, on the one
			// update where the counter equals 40, after the base update has run for that frame.
			if (entity.counter == 40) {
				CGizmoManager.instance.create(CStateCutIn.oral, Vector2.Zero);
			}
		}

		/// <summary>
		/// ステートにおける描画処理を記述します。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// The 1024×1024 source is scaled by 640/1024 = 0.625, so it covers 640×640 pixels
			// centred on the frame. The rotation in radians is counter × 0.01, so at counter 100
			// it has turned 1 radian and at about 628 a full turn.
			sprite.add(texture, CFrame.instance.centerV2, EAlign.middle, EAlign.middle, new Rectangle(0, 0, 1024, 1024),
				Color.White, (float)entity.counter * 0.01f, new Vector2(640.0f / 1024.0f), SpriteEffects.None,
				ELayer.background.getLayer(), SpriteBlendMode.AlphaBlend);
			// mei.CAISpellBG draws with the same entity and private members, so it reads the same
			// counter as the texture above.
			mei.CAISpellBG.instance.draw(entity, privateMembers, gameTime);
		}

		#endregion // "methods"
	}
}
