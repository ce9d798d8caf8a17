/*
 * Drives and draws a boss life gauge for a CGauge. setup resets the gauge and queues fade,
 * bar-charge, life-count text and timer entities on a private task manager, and update and draw
 * run that manager every frame. Each update compares the boss's life with the previous frame's
 * value in units of unitMaxLife. When the number of full units drops, the boss's AI switches to
 * the matching stateList entry, enemy shots are turned into items and enemy lasers are disposed.
 * Once life is zero or below, the gauge fades out and then disposes itself. The task manager and
 * helper entities live on the single static instance, so every gauge using this state shares them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.cs;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity.manager;
using brarozo.nineball.entity.others;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.nineball.util.math;
using brarozo.nineball.util.string_;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.bullet;
using brarozo.thM.state.font.gauge;

namespace brarozo.thM.state.manager.gauge {
	/// <summary>
	/// <see cref="CGauge"/>
	/// </summary>
	internal sealed class CStateGauge : CState<CGauge, object> {
		//=============================================================================
		// 静的な内容。
		public new static readonly IState<CGauge, object> instance = new CStateGauge();
		//=============================================================================
		// メンバ変数。
		private readonly CSpriteManager sprite;
		private readonly Texture2D texGauge;
		private readonly Texture2D texName;
		private readonly Vector2 positionBase;
		private readonly Vector2 positionBar;
		private readonly Vector2 positionName;
		private readonly CEntity aiFade;
		private readonly CEntity aiBar;
		private readonly CTaskManager taskManager;
		private readonly float layer;
		/// <summary>
		/// draw scales the bar sprite's width by Lerp(0, 0.625, bar), so 0 hides the bar and 1
		/// shows it at the same 0.625 scale as the frame.
		/// </summary>
		public float bar;
		/// <summary>
		/// Added to every drawn position, including lifeBarView's; it starts at (0, -80), which
		/// lifts the whole gauge 80 pixels.
		/// </summary>
		public Vector2 positionGap;
		//=============================================================================
		// コンストラクタ / デストラクタ。
		private CStateGauge() {
			sprite = CGame.sprite;
			texGauge = CONTENT.texTitle;
			texName = CONTENT.texTextEnemyName;
			positionBase = new Vector2(CFrame.instance.fieldArea.Left - 24, CFrame.instance.fieldArea.Top - 2);
			positionBar = new Vector2(CFrame.instance.fieldArea.Left + 42, CFrame.instance.fieldArea.Top + 4);
			positionName = new Vector2(CFrame.instance.fieldArea.Right - 8, CFrame.instance.fieldArea.Top + 22);
			taskManager = new CTaskManager();
			layer = ELayer.gauge.getLayer();
			positionGap = new Vector2(0, -80);
			// Both helper entities are created once and reused by every setup; only their next
			// states are set each time.
			aiFade = new CEntity(null, this);
			aiBar = new CEntity(null, this);
		}
		//=============================================================================
		// publicまたはinternal関数。
		/// <remarks>
		/// すでにAIで使うデータを初期化している時はこの関数を使ってください。
		/// </remarks>
		/// <param name='entity'>AIの実行を開始するエンティティです。</param>
		public override void setup(CGauge entity, object privateMembers) {
			CCharacter boss = entity.character;
			// Seeding prevLife with maxLife makes the first comparison start from a full gauge, so
			// a boss that starts below its top unit switches AI on the first update.
			entity.prevLife = boss.maxLife;
			((CEntity)EBossAI.state.getEntity(boss)).allowSameState = false;
			aiFade.nextState = CAIFade.fadein;
			aiBar.nextState = CAIBarCharge.instance;
			taskManager.Add(aiBar);
			taskManager.Add(aiFade);
			taskManager.Add(entity.lifeBarView);
			taskManager.Add(entity.timerView);
			entity.timerView.allowSameState = true;
			entity.resetCounter();
			entity.lifeBarView.sprite = sprite;
			entity.lifeBarView.scale = new Vector2(0.625f);
			// The life text sits 1/220 above the gauge layer and the bar is drawn 1/220 below it,
			// which keeps the text, frame and bar in a fixed order.
			entity.lifeBarView.layer =
				layer + (1f / 220f);
			entity.lifeBarView.alignHorizontal = EAlign.NEAR;
			entity.lifeBarView.alignVertical = EAlign.NEAR;
			entity.lifeBarView.gradationMode = false;
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// エンティティを更新します。
		/// </summary>
		public override void update(CGauge entity, object privateMembers, GameTime gameTime) {
			CCharacter boss = entity.character;
			int life = boss.life;
			// At zero life or below, no AI switch happens. Once the fade entity has stopped, the
			// gauge disposes itself if the last fade was a fade-out; otherwise it starts a
			// fade-out, so disposal comes one idle check after the fade-out ends.
			if (0 < life) {
				int max = entity.unitMaxLife;
				// For example, with unitMaxLife 1000 and life dropping from 3001 to 2999, next is
				// 2 and the previous count is 3, so the entry at stateList.Length - 3 is chosen;
				// once only a partial unit is left (next 0), the last entry is used. Only the new
				// count decides, even if several units are lost in one frame.
				int next = life / max;
				if (next < entity.prevLife / max) {
					((CEntity)EBossAI.state.getEntity(boss)).nextState =
						entity.stateList[entity.stateList.Length - (next + 1)];
					// Screen clearing happens only on a unit drop: every enemy shot goes through
					// changeItem and every enemy laser is disposed.
					CShotManager.enemy.ForEach(CShotManager.changeItem);
					CLaserManager.enemy.ForEach(e => ((IDisposable)e).Dispose());
					// Shows the remaining full units as two digits, so 2 becomes "02".
					entity.lifeBarView.text = next.ToString("D2");
				}
			} else if (aiFade.currentState == empty)
				if (aiFade.previousState == CAIFade.fadeout)
					entity.Dispose();
				else
					aiFade.nextState = CAIFade.fadeout;
			// Stored on every update, including during the fade-out, so each comparison is always
			// against the previous frame.
			entity.prevLife = life;
			taskManager.update(gameTime);
		}

		/// <summary>
		/// エンティティを描画します。
		/// </summary>
		public override void draw(CGauge entity, object privateMembers, GameTime gameTime) {
			entity.lifeBarView.pos = new Vector2(22, 14) + positionGap;

			sprite.add(texGauge, positionBase + positionGap, EAlign.NEAR, EAlign.NEAR,
				new Rectangle(0, 832, 666, 76), Color.White, 0, new Vector2(0.625f),
				SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
			sprite.add(texGauge, positionBar + positionGap, EAlign.NEAR, EAlign.NEAR,
				new Rectangle(0, 908, 514, 18), Color.White, 0,
				new Vector2(MathHelper.Lerp(0f, 0.625f, bar), 0.625f),
				SpriteEffects.None, layer - (1f / 220f), SpriteBlendMode.AlphaBlend);
			// EAlign.FAR anchors the name's far edge at positionName, 8 pixels inside the field's
			// right edge; nameRect picks the boss's name from the texture.
			sprite.add(texName, positionName + positionGap, EAlign.FAR, EAlign.NEAR,
				entity.nameRect, Color.White, 0, new Vector2(0.625f),
				SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
			taskManager.draw(gameTime);
		}

		/// <summary>
		/// 次に実行する状態AIに移行したときに呼ばれます。
		/// </summary>
		public override void teardown(CGauge entity, object privateMembers, IState nextState) {
			// The manager is disposed and then given CStateDefault; since this instance keeps the
			// same manager, the next setup adds its four entities to it again.
			taskManager.Dispose();
			taskManager.nextState = brarozo.nineball.state.manager.task.CStateDefault.instance;
		}
		//=============================================================================
	}
}
