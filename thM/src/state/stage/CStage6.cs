/*
 * Scripts stage 6 as a chain of coroutines on the stage's CCoRoutineManager. Each coroutine waits
 * a number of steps by yielding null and then adds the next one, so several can run at the same
 * time. The path runs from the logo to two fairy waves, then the circle and line patterns
 * alongside, then the Genya boss. After that, a talk event brings in the Hyuga boss and switches
 * the music, and once both end the clear is recorded. Waits are counted in manager steps, one per
 * yield of null.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.collection;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.CPD.talk;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.boss.genya;
using brarozo.thM.state.chr.enemy.move.boss.hyuga;
using brarozo.thM.state.chr.enemy.move.zako.f00.f1;
using brarozo.thM.state.chr.enemy.move.zako.f00.f3;
using brarozo.thM.state.chr.enemy.move.zako.f10.f13;
using brarozo.thM.state.menu.title;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.stage
{
	/// <summary>
	/// ステージ6のロジックを表すステートです。
	/// </summary>
	internal sealed class CStage6 : CStageBase
	{
		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CStageManager, object> instance = new CStage6();

		private CStage6() : base(EAudioIndex.BGM_Tr12) { }

		/// <summary>
		/// 実行するステートを設定・取得します。
		/// </summary>
		protected override IState nextStage
		{
			get { return CStageEnding.instance; }
		}

		/// <summary>
		/// 面名表示 <see cref="Rectangle"/> 構造体を設定・取得します。
		/// </summary>
		public override Rectangle stageLogoRect
		{
			get { return new Rectangle(512, 226, 480, 102); }
		}

		/// <summary>
		/// 面の設定を初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CStageManager entity, object privateMembers)
		{
			// The stage id, background model, camera path and fog data are all set before
			// base.setup runs.
			entity.stageId = 6;
			CBGModelManager.instance.create(CONTENT.modelBGFinal);
			CCameraPath.instance.setData(CONTENT.cpiFinal_1);
			CFogAnimation.instance.setData(CONTENT.fogFinal_1);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// ステートのメイン ロジックを処理するコルーチンを取得します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="mgr">コルーチン マネージャ。</param>
		/// <returns>フレームごとの反復処理。</returns>
		protected override System.Collections.IEnumerator coStage(
			CStageManager entity, CCoRoutineManager mgr)
		{
			yield return null;
			mgr.Add(co1(entity, mgr));
			yield return null;
		}

		/// <summary>
		/// 040秒。
		/// </summary>
		private System.Collections.IEnumerator co1(CStageManager entity, CCoRoutineManager mgr)
		{
			showStageLogo();
			for (int i = 600; --i >= 0; ) yield return null; // 待機
			mgr.Add(co2(entity, mgr));
			yield return null;
		}

		/// <summary>
		/// 050秒。
		/// </summary>
		private System.Collections.IEnumerator co2(CStageManager entity, CCoRoutineManager mgr)
		{
			for (int i = 2; --i >= 0; )
			{
				// Eleven fairies per wave, 10 frames apart; y takes 0, -20 or -40 from j % 3, and
				// i is 1 in the first wave and 0 in the second, so only the first wave's x is
				// shifted by center.X.
				for (int j = 11; --j >= 0; )
				{
					for (int k = 10; --k >= 0; ) yield return null; // 待機
					// 敵出現
					mgrEnemy.create(
						CAIF1.hard, CStateFairy.greenNB,
						new Vector2((j + 1) * 80 % center.X + center.X * i, -(20 * (j % 3))));
				}
				for (int j = 20; --j >= 0; ) yield return null; // 待機
			}
			// coCircle starts right after the second wave, coLine 520 frames later and co3 1600
			// frames after that, while the earlier coroutines keep running.
			mgr.Add(coCircle(entity, mgr));
			for (int j = 520; --j >= 0; ) yield return null; // 待機
			mgr.Add(coLine(entity, mgr));
			for (int j = 1600; --j >= 0; ) yield return null; // 待機
			mgr.Add(co3(entity, mgr));
		}

		/// <summary>
		/// 100秒。
		/// </summary>
		private System.Collections.IEnumerator co3(CStageManager entity, CCoRoutineManager mgr)
		{
			vanishEnemyAndShot();
			IEntity boss = mgrEnemy.create(
				CStateGenyaC.instance, CStateBoss.genya, new Vector2(center.X - 224, 48));
			// elapsed counts the frames until the boss's state becomes empty, and is then handed
			// to co4.
			int elapsed = 0;
			do
			{
				++elapsed;
				yield return null;
			} while (boss.currentState != CState.empty);
			for (int i = 100; --i >= 0; ) yield return null; // 待機
			mgr.Add(co4(entity, mgr, elapsed));
			yield return null;
		}

		private System.Collections.IEnumerator co4(
			CStageManager entity, CCoRoutineManager mgr, int elapsed)
		{
			for (int i = 360; --i >= 0; ) yield return null; // 待機
			mgr.Add(coBoss(entity, mgr));
		}

		private System.Collections.IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr)
		{
			// If the player type matches none of the three branches, a null font, null talk data
			// and zero phases are passed on.
			SpriteFont font = null;
			CTalkEventData talkData = null;
			int phaseAppear = 0;
			int phaseBGMChange = 0;
			// キャラ別セリフ定義
			EPlayer playerType = CPlayer.instance.type;
			if (playerType == EPlayer.nitoriMomiji)
			{
				talkData = CONTENT.talk6_1_NitoriMomiji;
				font = CONTENT.texFontTalkNM4_6;
				phaseAppear = 6;
				phaseBGMChange = 23;
			}
			else if (playerType == EPlayer.cirnoSuwako)
			{
				talkData = CONTENT.talk6_1_CirnoSuwako;
				font = CONTENT.texFontTalkCS4_6;
				phaseAppear = 3;
				phaseBGMChange = 22;
			}
			else if (playerType == EPlayer.keineMokou)
			{
				talkData = CONTENT.talk6_1_MokouKeine;
				font = CONTENT.texFontTalkKM4_6;
				phaseAppear = 3;
				phaseBGMChange = 21;
			}
			mgr.Add(coBoss(entity, mgr, font, talkData, phaseAppear, phaseBGMChange));
			yield return null;
		}

		private System.Collections.IEnumerator coBoss(
			CStageManager entity, CCoRoutineManager mgr, SpriteFont font, CTalkEventData talkA,
			int phaseAppear, int phaseBGMChange)
		{
			vanishEnemyAndShot();
			// The talk event's index drives the boss fight: the boss is created once the index
			// reaches phaseAppear, and the music changes at phaseBGMChange.
			CEventManager.instance.start(font, talkA);
			while (CEventManager.instance.index < phaseAppear) yield return null;
			IEntity boss = mgrEnemy.create(
				CStateHyugaA.instance, CStateBoss.hyuga,
				new Vector2(center.X + 64, -32));
			while (CEventManager.instance.index < phaseBGMChange) yield return null;
			changeBGM(entity, EAudioIndex.BGM_Tr13);
			// The do-while yields at least once and exits only after the event has stopped running
			// and the boss's state is empty.
			do
			{
				yield return null;
			} while (CEventManager.instance.isEventRunning || boss.currentState != CState.empty);
			CStageResult.instance.start();
			// ステージクリア記録
			for (int i = 600; --i >= 0; ) yield return null; // 待機
			// The last run-history entry is read, changed and written back; it is marked as
			// cleared only outside practice, while the current stage result is marked as cleared
			// in every case.
			SRunThrough saved = CGame.resultData.data.throughHistory.peekLast(true);
			saved.clear = !CAIStateMain.instance.practice;
			CGame.resultData.data.throughHistory.replaceLast(saved, true);
			CVolatileData.currentStageResult.clear = true;
		}

		private System.Collections.IEnumerator coCircle(CStageManager entity, CCoRoutineManager mgr)
		{
			// The calls come 300, 300, 300, 240 and 180 frames apart, and the two side calls at
			// field.Bottom + 300 start on the same frame.
			CAIF13.circle(new Vector2(center.X, field.Bottom), 12, 270);
			for (int i = 300; --i >= 0; ) yield return null; // 待機
			CAIF13.circle(new Vector2(field.Left, field.Bottom), 10, 270);
			for (int i = 300; --i >= 0; ) yield return null; // 待機
			CAIF13.circle(new Vector2(field.Right, field.Bottom), 15, 270);
			for (int i = 300; --i >= 0; ) yield return null; // 待機
			CAIF13.circle(new Vector2(center.X, field.Bottom + 300), 16, 270);
			for (int i = 240; --i >= 0; ) yield return null; // 待機
			CAIF13.circle(new Vector2(field.Left, field.Bottom + 300), 8, 240);
			CAIF13.circle(new Vector2(field.Right, field.Bottom + 300), 8, 240);
			for (int i = 180; --i >= 0; ) yield return null; // 待機
			CAIF13.circle(new Vector2(center.X, field.Bottom), 16, 180);
		}

		private System.Collections.IEnumerator coLine(CStageManager entity, CCoRoutineManager mgr)
		{
			// Two passes: i is 1 first, so the first line of fairies enters past field.Right and
			// the second past field.Left.
			for (int i = 2; --i >= 0; )
			{
				for (int j = 48; --j >= 0; )
				{
					// Every fifth fairy waits 16 frames and the rest wait 8, so one pass takes
					// 10*16 + 38*8 = 464 frames before its 300-frame pause.
					for (int k = j % 5 == 0 ? 16 : 8; --k >= 0; ) yield return null; // 待機
					// y is a 0–128 sawtooth laid over a downward ramp: j=47 gives 2*32 - 11*8 =
					// -24, j=5 gives 248, and j=0 gives 288.
					mgrEnemy.create(
						CAIF3.hard, CStateFairy.whiteNA,
						new Vector2(
							(i & 1) == 0 ? field.Left - 12 : field.Right + 12,
							j % 5 * 32 + (36 - j) * 8));
				}
				for (int j = 300; --j >= 0; ) yield return null; // 待機
			}
		}
	}
}
