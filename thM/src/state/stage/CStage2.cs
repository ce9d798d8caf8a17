/*
 * Stage two script run as coroutines on the stage's CCoRoutineManager. Each section adds the next
 * one when it finishes: co1, co2, co3, coBoss, then co4. yosei runs in parallel as its own
 * coroutine. Every wait counts yielded steps, so a loop of n yields delays n manager steps. co2
 * waits for a mid-boss to reach the empty state, and co4 steps the talk event by its index to
 * spawn the boss, switch the BGM and start the result, then raises the stage clear flag.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.CPD.camerapath;
using brarozo.thM.CPD.talk;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.boss.mei;
using brarozo.thM.state.chr.enemy.move.zako.f00.f2;
using brarozo.thM.state.chr.enemy.move.zako.f00.f3;
using brarozo.thM.state.chr.enemy.move.zako.f00.f4;
using brarozo.thM.state.chr.enemy.move.zako.k00.k01;

namespace brarozo.thM.state.stage
{
	/// <summary>
	/// [State] 第二ステージです。
	/// </summary>
	sealed class CStage2 : CStageBase
	{
		/// <summary>実装を表現します。</summary>
		public static readonly IState<CStageManager, object> instance = new CStage2();

		/// <summary>コンストラクタです。</summary>
		private CStage2()
			: base(EAudioIndex.BGM_Tr4)
		{
		}

		/// <summary>次のステージの実装を表現します。</summary>
		protected override IState nextStage
		{
			get { return CStage3.instance; }
		}

		/// <summary>ステージの名が表示される領域を表現します。</summary>
		public override Rectangle stageLogoRect
		{
			get { return new Rectangle(0, 120, 542, 108); }
		}

		/// <summary>初期化を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		public override void setup(CStageManager entity, object privateMembers)
		{
			entity.stageId = 2;
			CBGModelManager.instance.create(CONTENT.modelBGVil);   // 背景モデル生成
			CCameraPath.instance.setData((CCameraPathData[])CONTENT.cpiVil_1);   // カメラワーク設定
			CFogAnimation.instance.setData((CFogAnimationData[])CONTENT.fogVil_1); // 霧設定
			// The parent setup runs after the background model, camera path and fog for this stage
			// are set.
			base.setup(entity, privateMembers);   // 親メソッド呼出
		}

		/// <summary>コルーチンの実装を表現します。</summary>
		protected override IEnumerator coStage(CStageManager entity, CCoRoutineManager mgr)
		{
			yield return null;	// [注意] 前のステージのRemoveが送られてくるのを待つ
			mgr.Add(co1(entity, mgr));
			yield return null;	// [注意] 前のステージのRemoveが送られてくるのを待つ
		}

		/// <summary>区間1を実行します。</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator co1(CStageManager entity, CCoRoutineManager mgr)
		{
			// The `for (n; --n >= 0;)` form yields exactly n times; here that is 120 steps.
			for (int logoWait = 120; --logoWait >= 0; ) { yield return null; }

			showStageLogo();
			for (int introWait = 580; --introWait >= 0; ) { yield return null; } // ステージ名の表示が終わるのを待つ
			for (int spawnCounter = 40; --spawnCounter >= 0; )
			{
				for (int burstCounter = 10; --burstCounter >= 0; ) { yield return null; }
				// Even counters spawn 12 px left of the field, and odd counters 12 px right. The y
				// position wraps spawnCounter × 36 within center.Y and is then raised by 48. There
				// are 40 spawns, 10 steps apart.
				CCharacter spawnedEnemy =
					mgrEnemy.create(CAIK1.aqua, CStateKedama.gray,
						new Vector2((spawnCounter & 1) == 0 ?
							field.Left - 12 :
							field.Right + 12,
						spawnCounter * 36 % center.Y - 48.0F));
				// The horizontal speed of ±4 always points into the field from the side the enemy
				// spawned on.
				spawnedEnemy.velocity = new Vector2(
					4 * (((spawnCounter & 1) == 0) ? 1 : -1), 2.0F);
			}
			for (int count = 2; --count >= 0; )
			{
				// count 1 spawns at center + 128, and count 0 at center − 128.
				mgrEnemy.create(CAIF2.direction, CStateFairy.yellowNC,
					new Vector2(center.X + 128 * ((count == 0) ? -1 : 1), -16.0F));
			}
			for (int waitAfterBurst = 300; --waitAfterBurst >= 0; ) { yield return null; }
			mgr.Add(yosei(entity, mgr));	// 妖精隊形開始
			for (int waveIndex = 2; --waveIndex >= 0; )
			{
				for (int waveDelay = 80; --waveDelay >= 0; ) { yield return null; }
				// waveIndex runs 1 then 0, so the first wave targets the left side and the second
				// the right.
				float waveTargetX = (waveIndex & 1) == 0 ? field.Right - 32 : field.Left + 32;
				int waveCount = 4;
				for (int waveStep = waveCount; --waveStep >= 0; )
				{
					for (int stepDelay = 128; --stepDelay >= 0; ) { yield return null; }
					// waveStep counts down 3 to 0 over 4 steps, so each fairy is placed at a
					// different point between center.X and waveTargetX.
					float stepX = CInterpolate.lerpClampLinear(
						center.X, waveTargetX, waveStep, waveCount);
					mgrEnemy.create(CAIF4.instance, CStateFairy.redND,
						new Vector2(stepX, -16.0F));
				}
				for (int settleDelay = 80; --settleDelay >= 0; ) { yield return null; }
			}
			mgrEnemy.create(CAIF2.circle, CStateFairy.redNC, new Vector2(center.X, -16.0F));
			// The side spawns follow the pattern above, but 26 of them come every 15 steps and
			// fall faster (y speed 3).
			for (int sideSpawnIndex = 26; --sideSpawnIndex >= 0; )
			{
				for (int sideDelay = 15; --sideDelay >= 0; ) { yield return null; }
				CCharacter sideSpawned =
					mgrEnemy.create(CAIK1.aqua, CStateKedama.coral,
						new Vector2((sideSpawnIndex & 1) == 0 ?
							field.Left - 12 :
							field.Right + 12,
						sideSpawnIndex * 36 % center.Y - 48.0F));
				sideSpawned.velocity = new Vector2(
					4 * (((sideSpawnIndex & 1) == 0) ? 1 : -1), 3.0F);
			}
			for (int count = 2; --count >= 0; )
			{
				mgrEnemy.create(CAIF4.instance, CStateFairy.redND,
					new Vector2(center.X + 128 * ((count == 0) ? -1 : 1), -16.0F));
			}
			for (int bossWait = 300; --bossWait >= 0; ) { yield return null; }
			mgr.Add(co2(entity, mgr));
			yield return null;
		}

		/// <summary>区間2を実行します。</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator co2(CStageManager entity, CCoRoutineManager mgr)
		{
			// The field is cleared before the mid-boss appears.
			vanishEnemyAndShot();

			IEntity boss = mgrEnemy.create(CStateMeiA.instance, CStateBoss.mei,
				new Vector2(center.X + 64.0F, -32.0F));

			// Because of the do-while, elapsed counts at least one step, and it grows by one per
			// yielded step until the boss reaches CState.empty.
			int elapsed = 0;
			do
			{
				++elapsed;
				yield return null; // ボスの撤退を待つ
			} while (boss.currentState != CState.empty);
			for (int count = 100; --count >= 0; ) { yield return null; }
			mgr.Add(co3(entity, mgr, elapsed));
			yield return null;
		}

		/// <summary>区間3を実行します。</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <param name="elapsed">第二ステージで潰した時間の総和</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator co3(CStageManager entity, CCoRoutineManager mgr, int elapsed)
		{
			// A second formation run starts in parallel with the lanes below.
			mgr.Add(yosei(entity, mgr));	// 妖精隊形開始
			for (int groupIndex = 2; --groupIndex >= 0; )
			{
				float targetX = (groupIndex & 1) == 0 ? field.Right - 32 : field.Left + 32;
				int lanes = 4;
				for (int laneIndex = lanes; --laneIndex >= 0; )
				{
					float laneX = CInterpolate.lerpClampLinear(
						center.X, targetX, laneIndex, lanes);
					mgrEnemy.create(CAIF4.instance, CStateFairy.redND,
						new Vector2(laneX, -16.0F));
					// Only even lane indices wait, so lanes 3 and 2 spawn in the same step, then
					// 240 steps pass, then lanes 1 and 0 spawn together, followed by another 240.
					for (int laneDelay = 240; --laneDelay >= 0 && (laneIndex & 1) == 0; )
					{
						yield return null;
					}
				}
				for (int groupDelay = 192; --groupDelay >= 0; ) { yield return null; }
			}
			for (int burstDelay = 60; --burstDelay >= 0; ) { yield return null; }
			for (int count = 3; --count >= 0; )
			{
				// count runs 2, 1, 0 over a span of 2.0, giving three x positions inside an 80 px
				// inset. Only count 2 uses the direction AI.
				float posX = CInterpolate.lerpClampLinear(
					field.Left + 80, field.Right - 80, count, 2.0F);
				mgrEnemy.create(count == 2 ? CAIF2.direction : CAIF2.circle,
					CStateFairy.redNC, new Vector2(posX, -16.0F));
			}
			for (int circleDelay = 128; --circleDelay >= 0; ) { yield return null; }
			for (int count = 4; --count >= 0; )
			{
				// The same scheme places four fairies over a 48 px inset with a span of 3.0.
				float posX = CInterpolate.lerpClampLinear(
					field.Left + 48, field.Right - 48, count, 3.0F);
				mgrEnemy.create(CAIF4.instance, CStateFairy.redND,
					new Vector2(posX, -16.0F));
			}
			for (int finalDelay = 480; --finalDelay >= 0; ) { yield return null; }
			// This section ends right after queuing coBoss, without a further yield.
			mgr.Add(coBoss(entity, mgr));
		}

		/// <summary>区間3(ボス戦)を実行します。</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr)
		{
			// If the player type matches none of the cases, the talk data and font stay null and
			// all three phases stay 0.
			CTalkEventData talkFirst = null;
			CTalkEventData talkSecond = null;
			SpriteFont talkFont = null;
			int appearPhase = 0;
			int bgmPhase = 0;
			int resultPhase = 0;
			EPlayer type = CPlayer.instance.type;
			switch (type)
			{
			// The phase values are talk event indices that co4 waits for.
			case EPlayer.nitoriMomiji:
				talkFirst = CONTENT.talk2_1_NitoriMomiji;
				talkSecond = CONTENT.talk2_2_NitoriMomiji;
				talkFont = CONTENT.texFontTalkNM1_3;
				appearPhase = 4;
				bgmPhase = 12;
				resultPhase = 3;
				break;
			case EPlayer.cirnoSuwako:
				talkFirst = CONTENT.talk2_1_CirnoSuwako;
				talkSecond = CONTENT.talk2_2_CirnoSuwako;
				talkFont = CONTENT.texFontTalkCS1_3;
				appearPhase = 5;
				bgmPhase = 12;
				resultPhase = 2;
				break;
			case EPlayer.keineMokou:
				talkFirst = CONTENT.talk2_1_MokouKeine;
				talkSecond = CONTENT.talk2_2_MokouKeine;
				talkFont = CONTENT.texFontTalkKM1_3;
				appearPhase = 5;
				bgmPhase = 12;
				resultPhase = 2;
				break;
			}

			// coBoss only selects per-character data; the fight itself runs in co4.
			mgr.Add(co4(entity, mgr, talkFont, talkFirst, talkSecond,
				appearPhase, bgmPhase, resultPhase));
			yield return null;
		}

		/// <summary>区間3(ボス戦) 実処理部分</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <param name="font">会話に使用するスプライトフォント</param>
		/// <param name="talkA">敵が登場するシーンの会話</param>
		/// <param name="talkB">勝利シーンの会話</param>
		/// <param name="phaseAppear">ボス登場フェイズ</param>
		/// <param name="phaseBGMChange">BGM変更フェイズ</param>
		/// <param name="phaseResult">ステージ終了フェイズ</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator co4(CStageManager entity, CCoRoutineManager mgr, 
			SpriteFont font, 
			CTalkEventData talkA, CTalkEventData talkB,
			int phaseAppear, int phaseBGMChange, int phaseResult)
		{
			// 会話フェイズ1 ～ ボス登場 ～ 会話フェイズ2
			vanishEnemyAndShot();

			CEventManager.instance.start(font, talkA);
			// The boss spawns once the talk reaches phaseAppear, which is index 4 for nitoriMomiji
			// and 5 for the other two.
			while (CEventManager.instance.index < phaseAppear) { yield return null; }

			// ボス登場!
			IEntity boss = mgrEnemy.create(CStateMeiB.instance, CStateBoss.mei,
				new Vector2(center.X + 64.0F, -32.0F));

			// The BGM switches at index 12 for every listed player type.
			while (CEventManager.instance.index < phaseBGMChange) { yield return null; }

			changeBGM(entity, EAudioIndex.BGM_Tr5);

			// 会話とボス戦が終わるまで待ちます
			do { yield return null; } 
			while (CEventManager.instance.isEventRunning || boss.currentState != CState.empty);

			// 会話フェイズ3 ～ 会話後リザルト処理
			CEventManager.instance.start(font, talkB);
			// The result screen starts partway through the closing talk, at phaseResult.
			while (CEventManager.instance.index < phaseResult) { yield return null; }
			CStageResult.instance.start();
			// リザルト処理が終わるまで待つ
			while (CEventManager.instance.isEventRunning) { yield return null; }
			// This runs only after the event manager reports the closing event finished.
			CVolatileData.currentStageResult.clear = true;	// ステージクリア判定を上げる
		}

		/// <summary>妖精隊形を実行します。</summary>
		/// <param name="entity">ステージ思考エンジン</param>
		/// <param name="mgr">内包するコルーチン管理エンティティ</param>
		/// <returns>実装したコルーチン</returns>
		private IEnumerator yosei(CStageManager entity, CCoRoutineManager mgr)
		{
			// Fairy formation with two passes. count2 = 1 spawns 12 px right of the field, then
			// count2 = 0 spawns 12 px left. Each pass has 48 fairies.
			const int ySpan = 36; const int x = 12;
			for (int count2 = 2; --count2 >= 0; )
			{
				for (int count = 48; --count >= 0; )
				{
					// A fairy whose count is a multiple of 3 waits 16 steps before spawning; the
					// others wait 8.
					for (int count3 = (count % 3 == 0) ? 16 : 8; --count3 >= 0; )
					{
						yield return null;
					}
					int type = count % 3;
					// y = type × 36 + (40 − count) × 8. For example, count 47 gives type 2 and y =
					// 72 − 56 = 16, while count 0 gives y = 320.
					mgrEnemy.create(CAIF3.soft, CStateFairy.blackNA, new Vector2(
						(((count2 & 1) == 0) ? field.Left - x : field.Right + x),
						(type * ySpan + (40 - count) * 8)));
				}
				// 160 steps separate the two passes.
				for (int count = 160; --count >= 0; ) { yield return null; }
			}
		}
	}
}
