/*
 * Scripts the fifth stage as a chain of coroutines on a coroutine manager, where each phase adds
 * the next one when it finishes. Side waves such as coKedama, coFairyB and coGuardFairy are added
 * without waiting and run alongside the phase that started them. Timing is counted in yields, and
 * each loop of the form for(i = N; 0 <= --i;) yields exactly N times. The midboss phase waits for
 * the boss state to return to CState.empty, and the final fight is paced by the talk event index
 * using values chosen per player.
 */
namespace brarozo.thM.state.stage
{
using System;
using System.Collections;
using System.Collections.Generic;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.boss.genya;
using brarozo.thM.state.chr.enemy.move.zako.f00.f2;
using brarozo.thM.state.chr.enemy.move.zako.f00.f4;
using brarozo.thM.state.chr.enemy.move.zako.f00.f5;
using CAIF10 = brarozo.thM.state.chr.enemy.move.zako.f10.f10.CAIF10;
using brarozo.thM.state.chr.enemy.move.zako.f10.f11;
using brarozo.thM.state.chr.enemy.move.zako.f10.f12;
using brarozo.thM.state.chr.enemy.move.zako.k00.k03;
using brarozo.thM.state.chr.enemy.move.zako.k00.k04;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Math = System.Math;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.CPD.talk;
	/// <summary>
	/// 5番目のステージを演じる状態クラス。
	/// </summary>
	internal sealed class CStage5 : CStageBase
	{
		// ===========================================
		// - public static 定数(const)宣言
		// -------------------------------------------

		/// <summary>
		/// 1つのインスタンスを表す定数。
		/// </summary>
		/// <remarks>
		/// <para>IStateクラスはシングルトンとして扱われます。</para>
		/// <para>このインスタンスは自動的に解放されるのを抑制され、</para>
		/// <para>常にメモリ上に残り続けるので、</para>
		/// <para>フィールドからのみ呼び出される場合、</para>
		/// <para>close メソッドは呼び出さないでください。</para>
		/// <para>使用後に close メソッドを呼び出すと、</para>
		/// <para>次にこのフィールドが呼ばれた時に、</para>
		/// <para>解放済みのIStateを返すことになります。</para>
		/// </remarks>
		public static readonly IState<CStageManager, object> instance = new CStage5();

		// ===========================================
		// - private 関数
		// -------------------------------------------
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CStage5() : base(EAudioIndex.BGM_Tr10)
		{
		}

		// ===========================================
		// - protected 関数
		// -------------------------------------------
		/// <summary>
		/// 次のステージを取得します。
		/// </summary>
		protected override IState nextStage { get { return CStage6.instance; } }
		/// <summary>
		/// ステージ表示ロゴの矩形を取得します。。
		/// </summary>
		public override Rectangle stageLogoRect { get { return new Rectangle(0, 228, 512, 110); } }

		// ===========================================
		// - public 関数
		// -------------------------------------------
		/// <summary>
		/// この状態を開始する際に必要な処理を行います。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		/// <param name="privateMembers">状態のスコープで共有する値。</param>
		public override void setup(CStageManager entity, object privateMembers)
		{
			// Sets the stage id and loads the background model, camera path and fog for this stage
			// before base.setup runs.
			entity.stageId						= 5;
			CBGModelManager.instance.create(CONTENT.modelBGFesta);
			CCameraPath.instance.setData(CONTENT.cpiFesta_1);
			CFogAnimation.instance.setData(CONTENT.fogFesta_1);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 入場カット状態。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		protected override IEnumerator coStage(CStageManager entity, CCoRoutineManager mgr)
		{
			yield return null;
			// Hands off to co1 after one yield, and the flow then runs co1, co2, co3, co4 and
			// coBoss, each added by the one before.
			mgr.Add(co1(entity, mgr));
			yield return null;
		}

		/// <summary>
		/// 序盤。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator co1(CStageManager entity, CCoRoutineManager mgr)
		{
			showStageLogo();
			for(int i = 600; 0 <= --i; ) yield return null;
			mgr.Add(co2(entity, mgr));
			yield return null;
		}

		/// <summary>
		/// 妖精襲来。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator co2(CStageManager entity, CCoRoutineManager mgr)
		{
			// This loop makes two passes, j=1 then j=0. With j=1 fairies appear at center.X minus
			// 160, 112 and 64, and with j=0 they mirror to plus 160, 112 and 64, all at y -16. The
			// third fairy uses circle2 on the first pass and direction2 on the second. Each pass
			// takes 105 yields.
			for(int j = 2; 0 <= --j; )
			{
				mgrEnemy.create(
					CAIF4.instance, CStateFairy.redND,
					new Vector2(center.X - 160 * (j == 0 ? -1 : 1), -16));
				for(int i = 10; 0 <= --i; ) yield return null;
				mgrEnemy.create(
					CAIF5.instance, CStateFairy.blackND,
					new Vector2(center.X - 112 * (j == 0 ? -1 : 1), -16));
				for(int i = 10; 0 <= --i; ) yield return null;
				mgrEnemy.create(
					j == 0 ? CAIF2.direction2 : CAIF2.circle2,
					CStateFairy.redNC,
					new Vector2(center.X - 64 * (j == 0 ? -1 : 1), -16));
				for(int i = 85; 0 <= --i; ) yield return null;
			}
			// These two waves are added, not awaited, so they run alongside the rest of co2.
			mgr.Add(coFairyB2(entity, mgr));
			mgr.Add(coGuardFairy(entity, mgr));
			for(int j = 2; 0 <= --j; )
			{
				// For j=1, y is field.Top and the wait is 200; for j=0, y is field.Top - 96 and
				// the wait is 230. The second argument is 4 then 7, and each pass spawns left of
				// the field, then right.
				float y = field.Top + 96 * (j - 1);
				int interval = 200 - 30 * (j - 1);
				CAIF10.create(
					new Vector2(field.Left - 32, y),
					7 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerSecond, CAIF10.GreenAttackerSecond);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Right + 32, y),
					7 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerSecond, CAIF10.GreenAttackerSecond);
				for(int i = interval; 0 <= --i; ) yield return null;
			}
			mgr.Add(coKedama(entity, mgr));
			// Uses the same rows as above, but each pass waits before its first spawn, starts on
			// the right and ends without a wait. The second argument is 7 then 10, and the j=0
			// pass uses BlackAttackerFirst and GreenAttackerSecond.
			for(int j = 2; 0 <= --j; )
			{
				float y = field.Top + 96 * (j - 1);
				int interval = 200 - 30 * (j - 1);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Right + 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond,
					j == 0 ? CAIF10.BlackAttackerFirst : CAIF10.BlackAttackerSecond,
					j == 0 ? CAIF10.GreenAttackerSecond : CAIF10.BlueAttackerFirst);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Left - 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond,
					j == 0 ? CAIF10.BlackAttackerFirst : CAIF10.BlackAttackerSecond,
					j == 0 ? CAIF10.GreenAttackerSecond : CAIF10.BlueAttackerFirst);
			}
			for(int i = 640; 0 <= --i; ) yield return null;
			mgr.Add(co3(entity, mgr));
		}

		/// <summary>
		/// 中盤。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator co3(CStageManager entity, CCoRoutineManager mgr)
		{
			// Clears enemies and shots, spawns the first boss and counts yields until its state
			// becomes CState.empty; the do-while makes elapsed at least 1, and the count is passed
			// to co4.
			vanishEnemyAndShot();
			IEntity boss = mgrEnemy.create(CStateGenyaA.instance, CStateBoss.genya, new Vector2(center.X - 224, 48));
			int elapsed = 0;
			do
			{
				elapsed++;
				yield return null;
			}
			while(boss.currentState != CState.empty);
			for(int i = 100; 0 <= --i; ) yield return null;
			mgr.Add(co4(entity, mgr, elapsed));
			yield return null;
		}

		/// <summary>
		/// 中盤。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <param name="elapsed">1つ前の状態での経過時間。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator co4(CStageManager entity, CCoRoutineManager mgr, int elapsed)
		{
			mgr.Add(coKedama(entity, mgr));
			for(int i = 100; 0 <= --i; ) yield return null;
			// Each pass waits, spawns left, waits, then spawns right, with second argument 7 then
			// 10; the j=1 pass uses a blue attacker where j=0 uses green.
			for(int j = 2; 0 <= --j; )
			{
				float y = field.Top + 96 * (j - 1);
				int interval = 200 - 30 * (j - 1);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Left - 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerSecond, j == 0 ? CAIF10.GreenAttackerSecond : CAIF10.BlueAttackerFirst);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Right + 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerSecond, j == 0 ? CAIF10.GreenAttackerSecond : CAIF10.BlueAttackerFirst);
			}
			mgr.Add(coFairyB(entity, mgr));
			for(int j = 2; 0 <= --j; )
			{
				float y = field.Top + 96 * (j - 1);
				int interval = 200 - 30 * (j - 1);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Left - 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerFirst, CAIF10.BlueAttackerFirst);
				for(int i = interval; 0 <= --i; ) yield return null;
				CAIF10.create(
					new Vector2(field.Right + 32, y),
					10 - j * 3,
					CAIF10.RedParentSecond, CAIF10.BlackAttackerFirst, CAIF10.BlueAttackerFirst);
			}
			for(int i = 340; 0 <= --i; ) yield return null;
			// Both sides spawn on the same yield at y 0 with second argument 10, then 550 yields
			// pass before the boss talk starts.
			CAIF10.create(new Vector2(field.Left - 32, 0), 10, CAIF10.RedParentSecond, CAIF10.BlackAttackerFirst, CAIF10.BlueAttackerFirst);
			CAIF10.create(new Vector2(field.Right + 32, 0), 10, CAIF10.RedParentSecond, CAIF10.BlackAttackerFirst, CAIF10.BlueAttackerFirst);
			for(int i = 550; 0 <= --i; ) yield return null;
			mgr.Add(coBoss(entity, mgr));
		}

		/// <summary>
		/// BOSS戦その1。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr)
		{
			CTalkEventData talkA, talkB;
			SpriteFont font;
			int phaseAppear, phaseBGMChange, phaseResult;
			// Picks the talk data, talk font and the event indices that pace coBoss for each
			// player type; default falls through to the keineMokou set, so any other value gets
			// those assets. For nitoriMomiji the boss appears at talk index 4, the music changes
			// at 16 and the result starts at index 3 of the second talk.
			switch(CPlayer.instance.type)
			{
			case EPlayer.nitoriMomiji:
				talkA = CONTENT.talk5_1_NitoriMomiji;
				talkB = CONTENT.talk5_2_NitoriMomiji;
				font = CONTENT.texFontTalkNM4_6;
				phaseAppear = 4;
				phaseBGMChange = 16;
				phaseResult = 3;
				break;
			case EPlayer.cirnoSuwako:
				talkA = CONTENT.talk5_1_CirnoSuwako;
				talkB = CONTENT.talk5_2_CirnoSuwako;
				font = CONTENT.texFontTalkCS4_6;
				phaseAppear = 3;
				phaseBGMChange = 12;
				phaseResult = 2;
				break;
			case EPlayer.keineMokou:
			default:
				talkA = CONTENT.talk5_1_MokouKeine;
				talkB = CONTENT.talk5_2_MokouKeine;
				font = CONTENT.texFontTalkKM4_6;
				phaseAppear = 3;
				phaseBGMChange = 14;
				phaseResult = 2;
				break;
			}
			mgr.Add(coBoss(entity, mgr, font, talkA, talkB, phaseAppear, phaseBGMChange, phaseResult));
			yield return null;
		}

		/// <summary>
		/// BOSS戦。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <param name="font">会話イベントに用いるフォント。</param>
		/// <param name="talkA">会話イベントその1(登場時)。</param>
		/// <param name="talkB">会話イベントその2(撃破時)。</param>
		/// <param name="phaseAppear">ボス登場フェーズ。</param>
		/// <param name="phaseBGMChange">ボスのフェーズ移行で，BGMを変更するフェーズ。</param>
		/// <param name="phaseResult">撃破カットが始まるフェーズ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr,
			SpriteFont font, CTalkEventData talkA, CTalkEventData talkB,
			int phaseAppear, int phaseBGMChange, int phaseResult)
		{
			// Clears the field and starts the first talk; the boss spawns only once the event
			// index reaches phaseAppear, and the music switches at phaseBGMChange.
			vanishEnemyAndShot();
			CEventManager.instance.start(font, talkA);
			while(CEventManager.instance.index < phaseAppear) yield return null;
			IEntity boss = mgrEnemy.create(CStateGenyaB.instance,
				CStateBoss.genya, new Vector2(center.X + 64, -32));
			while(CEventManager.instance.index < phaseBGMChange) yield return null;
			changeBGM(entity, EAudioIndex.BGM_Tr11);
			// Yields at least once and goes on until both the talk has ended and the boss state is
			// CState.empty, so the second talk never starts while either is still running.
			do yield return null;
			while(CEventManager.instance.isEventRunning || boss.currentState != CState.empty);
			CEventManager.instance.start(font, talkB);
			while(CEventManager.instance.index < phaseResult) yield return null;
			// The stage result starts at phaseResult during the second talk, and clear is set only
			// after that talk has finished.
			CStageResult.instance.start();
			while(CEventManager.instance.isEventRunning) yield return null;
			CVolatileData.currentStageResult.clear = true;
		}

		/// <summary>
		/// 小穴隙間を守る妖精たちの背景シーン。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coGuardFairy(CStageManager entity, CCoRoutineManager mgr)
		{
			for(int i = 8; 0 <= --i; )
			{
				// Makes eight spawns with i from 7 to 0: odd i puts the fairy 110 right of center
				// and even i 110 left, so they alternate starting on the right, 80 above center
				// and 300 yields apart.
				Vector2 pos = center + new Vector2(110 * ((i & 1) == 0 ? -1 : 1), -80);
				mgrEnemy.create(CAIF12.instance, pos);
				for(int j = 300; 0 <= --j; )
					yield return null;
			}
		}

		/// <summary>
		/// 化け妖精たちの飛来シーン。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coKedama(CStageManager entity, CCoRoutineManager mgr)
		{
			for(int i = 40; 0 <= --i; )
			{
				for(int j = 25; 0 <= --j; ) yield return null;
				// Makes forty spawns 25 yields apart, a red CAIK3 one when i is a multiple of 3
				// and an ice CAIK4.aqua one otherwise. Even i enters left of the field moving
				// right at 4, and odd i enters from the right moving left; both fall at 2. The y
				// value is i*36 modulo center.Y minus 48, so i=0 gives -48.
				CCharacter enemy = mgrEnemy.create(
					i % 3 == 0 ? CAIK3.instance : CAIK4.aqua,
					i % 3 == 0 ? CStateKedama.red : CStateKedama.ice,
					new Vector2((i & 1) == 0 ? field.Left - 12 : field.Right + 12,
						i * 36 % center.Y - 48));
				enemy.velocity = new Vector2(4 * ((i & 1) == 0 ? 1 : -1), 2);
			}
		}

		/// <summary>
		/// 極彩色の妖精たちの背景シーン。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coFairyB(CStageManager entity, CCoRoutineManager mgr)
		{
			for(int i = 8; 0 <= --i; )
			{
				// Eight iterations alternate 120 right and left of center at 80 above it. Each
				// spawns two fairies 25 yields apart, then waits 50, for 600 yields in total.
				Vector2 pos = center + new Vector2(120 * ((i & 1) == 0 ? -1 : 1), -80);
				CAIF10.create(pos, 0f, CAIF10.P3, CAIF10.BlackAttackerSecond, CAIF10.GreenAttackerSecond);
				for(int j = 25; 0 <= --j; ) yield return null;
				CAIF10.create(pos, 0f, CAIF10.P3, CAIF10.BlackAttackerFirst, CAIF10.BlueAttackerFirst);
				for(int j = 50; 0 <= --j; ) yield return null;
			}
		}

		/// <summary>
		/// 可変速の妖精たちの猛攻撃シーン。
		/// </summary>
		/// <param name="entity">ステージを行うエンティティ。</param>
		/// <param name="mgr">コルーチンマネージャ。</param>
		/// <returns>コルーチン。</returns>
		private IEnumerator coFairyB2(CStageManager entity, CCoRoutineManager mgr)
		{
			for(int i = 2; 0 <= --i; )
			{
				// Makes two waves, i=1 then i=0: i=1 places spawns right of center.X and i=0
				// mirrors them left. As j counts from 11 down to 0, j%4 steps the offset through
				// 16, 64, 112 and 160 (j=11 gives 3, so 160-144=16). Even j gives the Standard
				// blue fairy and odd j the Alternate yellow one.
				for(int j = 12; 0 <= --j; )
				{
					bool even = (j & 1) == 0;
					Vector2 pos = new Vector2(center.X
						- (160 - (j % 4) * 48) * ((i & 1) == 0 ? 1 : -1), -16);
					CEnemy enemy = mgrEnemy.create(
						even ? CAIF11.Standard : CAIF11.Alternate,
						even ? CStateFairy.blueNB : CStateFairy.yellowNB, pos);
					// Downward speed is (j+i)%4 * 0.5 + 1, between 1 and 2.5. For i=1, j=11 it is
					// 12%4=0, giving 1, and for j=10 it is 11%4=3, giving 2.5. Each wave takes
					// 12*25+150 = 450 yields.
					enemy.velocity = Vector2.UnitY * ((j + i) % 4 * 0.5f + 1);
					for(int k = 25; 0 <= --k; ) yield return null;
				}
				for(int j = 150; 0 <= --j; ) yield return null;
			}
		}
	}
}
