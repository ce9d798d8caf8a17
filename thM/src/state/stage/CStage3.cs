/*
 * Scripts stage 3 as a chain of coroutines run by the stage's coroutine manager. setup loads the
 * river scenery, then coStage passes control to co1, co2, co3, co4 and coBoss in turn, each adding
 * the next one to mgr. Every `yield return null` waits one tick of that manager, and each `for(int
 * i = N; 0 <= --i;)` loop runs N times with i counting from N-1 down to 0, so all waits are
 * counted in ticks. Enemies spawn through the inherited mgrEnemy, field and center. co3 and coBoss
 * wait for a boss's currentState to become CState.empty, and coBoss also follows the talk event
 * index until it sets the clear flag.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.CPD.talk;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.boss.orochi;
using brarozo.thM.state.chr.enemy.move.zako.f00.f2;
using brarozo.thM.state.chr.enemy.move.zako.f00.f4;
using brarozo.thM.state.chr.enemy.move.zako.f00.f5;
using brarozo.thM.state.chr.enemy.move.zako.f00.f6;
using brarozo.thM.state.chr.enemy.move.zako.k00.k01;
using brarozo.thM.state.chr.enemy.move.zako.k00.k02;

namespace brarozo.thM.state.stage {
	/// <summary>
	/// ステージ 3 を定義します。
	/// </summary>
	internal sealed class CStage3 : CStageBase {
		
		#region フィールド
		
		/// <summary>
		/// インスタンスを取得します。
		/// </summary>
		public static readonly IState<CStageManager, object> instance = new CStage3();
		
		#endregion
		
		#region プロパティ
		
		/// <summary>
		/// 次ステージを取得します。
		/// </summary>
		protected override IState nextStage {
			get {
				// Trial builds end after this stage by returning the empty state; other builds
				// continue to stage 4.
				return CReleaseData.trial ? (IState)CState.empty : CStage4.instance;
			}
		}
		
		/// <summary>
		/// ロゴのテクスチャ上矩形領域の位置と大きさを取得します。
		/// </summary>
		public override Rectangle stageLogoRect {
			get {
				// Fixed logo region in the texture: 368 by 96 starting at x 582 on the top row.
				return new Rectangle(582, 0, 368, 96);
			}
		}
		
		#endregion
		
		#region コンストラクタ
		
		/// <summary>
		/// 新しく生成された brarozo.thM.state.stage.CStage3 クラスのインスタンスを初期化します。
		/// </summary>
		private CStage3() : base(EAudioIndex.BGM_Tr6) {}
		
		#endregion

		#region メソッド
		
		/// <summary>
		/// 独立処理を行います。
		/// UPDATE操作前には必ず呼び出されます。
		/// </summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">
		/// エンティティ種別依存メンバ。
		/// 独立処理を行わない場合はnull。
		/// </param>
		public override void setup(CStageManager entity, object privateMembers) {
			// stageId and the river model, camera path and fog are all set before base.setup is
			// called.
			entity.stageId = 3;
			CBGModelManager.instance.create(CONTENT.modelBGRiver);
			CCameraPath.instance.setData(CONTENT.cpiRiver_1);
			CFogAnimation.instance.setData(CONTENT.fogRiver_1);
			base.setup(entity, privateMembers);
		}
		
		/// <summary>
		/// 個別定義ステージを開始します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		protected override IEnumerator coStage(
			CStageManager entity, CCoRoutineManager mgr) {
			// co1 is queued on the second step of this coroutine, not the first.
			yield return null;
			mgr.Add(co1(entity, mgr));
			yield return null;
		}
		
		/// <summary>
		/// 個別定義ステージを開始します。1
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator co1(CStageManager entity, CCoRoutineManager mgr) {
			for(int i = 120 ; 0 <= --i ; ) yield return null;
			// Two black fairies spawn in the same tick, one for i = 1 and one for i = 0, with x
			// from lerpClampLinear between 64 px inside each side of the field and y at -16.
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 64, rect.Right - 64, i, 1f);
				mgrEnemy.create(CAIF5.instance, CStateFairy.blackND, new Vector2(x, -16f));
			}
			for(int i = 480 ; 0 <= --i ; ) yield return null;
			// The logo appears 480 ticks after the first pair, and co2 is queued 600 ticks after
			// that.
			showStageLogo();
			for(int i = 600 ; 0 <= --i ; ) yield return null;
			mgr.Add(co2(entity, mgr));
			yield return null;
		}

		/// <summary>
		/// 個別定義ステージを開始します。2
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator co2(CStageManager entity, CCoRoutineManager mgr) {
			// Same two-at-once pattern as the black pairs, but red CAIF4 fairies with 112 px
			// margins.
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 112, rect.Right - 112, i, 1f);
				mgrEnemy.create(CAIF4.instance, CStateFairy.redND, new Vector2(x, -16f));
			}
			for(int i = 30 ; 0 <= --i ; ) yield return null;
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 64, rect.Right - 64, i, 1f);
				mgrEnemy.create(CAIF5.instance, CStateFairy.blackND, new Vector2(x, -16f));
			}
			for(int i = 120 ; 0 <= --i ; ) yield return null;
			// 40 indigo kedama spawn one every 8 ticks, 320 ticks in all. Even i start 64 right of
			// centre and odd i 64 left, plus (i*36)%100. For example, i = 39 gives -64 + 4 = -60
			// and i = 38 gives +64 + 68 = +132. Horizontal drift follows the same parity (±0.1),
			// and all of them fall at 2.5.
			for(int i = 40 ; 0 <= --i ; ) {
				for(int j = 8 ; 0 <= --j ; ) yield return null;
				CCharacter enemy = mgrEnemy.create(CAIK2.instance, CStateKedama.indigo,
					new Vector2(center.X + ((i & 1) == 0 ? 64 : -64) + i * 36 % 100, -16f));
				enemy.velocity = new Vector2(.1f * ((i & 1) == 0 ? 1 : -1), 2.5f);
			}
			// Five waves of seven blue fairies alternate halves. i = 4, 2, 0 give dir 0 (x = 0.5 ×
			// center.X, CAIF6.left), and i = 3, 1 give dir 1 (x = 1.5 × center.X, CAIF6.right).
			// Each fairy is jittered by Next(-50, 50) and spawned 10 ticks apart, so the block
			// lasts 350 ticks.
			for(int i = 5 ; 0 <= --i ; ) {
				int dir = i & 1;
				float x = center.X * (dir + .5f);
				IState ai = dir == 0 ? CAIF6.left : CAIF6.right;
				for(int j = 7 ; 0 <= --j ; ) {
					CCharacter enemy = mgrEnemy.create(ai, CStateFairy.blueNB,
						new Vector2(x + CStaticRandom.random.Next(-50, 50), -4f));
					enemy.velocity = new Vector2(0f, 1.7f);
					for(int k = 10 ; 0 <= --k ; ) yield return null;
				}
			}
			for(int i = 60 ; 0 <= --i ; ) yield return null;
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 64, rect.Right - 64, i, 1f);
				mgrEnemy.create(CAIF5.instance, CStateFairy.blackND, new Vector2(x, -16f));
			}
			// After the last black pair and a 300-tick wait, control passes to co3.
			for(int i = 300 ; 0 <= --i ; ) yield return null;
			mgr.Add(co3(entity, mgr));
		}

		/// <summary>
		/// 個別定義ステージを開始します。3
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator co3(CStageManager entity, CCoRoutineManager mgr) {
			// The field is cleared before the first Orochi form appears 224 px left of centre.
			vanishEnemyAndShot();
			IEntity boss = mgrEnemy.create(CStateOrochiA.instance, CStateBoss.orochi,
				new Vector2(center.X - 56 * 4, 48f));
			// elapsed counts ticks until the boss reaches CState.empty. The do-while yields before
			// its first check, so elapsed is at least 1.
			int elapsed = 0;
			do { elapsed++; yield return null;
			} while(boss.currentState != CState.empty);
			for(int i = 100 ; 0 <= --i ; ) yield return null;
			// co4 receives elapsed as the number of ticks the first fight took.
			mgr.Add(co4(entity, mgr, elapsed));
			yield return null;
		}
		
		/// <summary>
		/// 雑魚敵を生成します。1
		/// </summary>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator kedama(CCoRoutineManager mgr) {
			// 50 kedama spawn one every 16 ticks, 800 ticks in all, in three lanes: (i%3)*128-64
			// gives -64, +64 or +192 from centre, plus (i*36)%100. For example, i = 49 is in lane
			// +64 and 1764%100 = 64, so it spawns at centre +128.
			for(int i = 50 ; 0 <= --i ; ) {
				for(int j = 16 ; 0 <= --j ; ) yield return null;
				CCharacter enemy = mgrEnemy.create(CAIK2.instance, CStateKedama.indigo,
					new Vector2(center.X + (i % 3) * 128 - 64 + i * 36 % 100, -16f));
				enemy.velocity = new Vector2(.1f * ((i & 1) == 0 ? 1 : -1), 2.5f);
			}
		}

		/// <summary>
		/// 妖精を生成します。1
		/// </summary>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator yosei(CCoRoutineManager mgr) {
			// 10 fairies spawn one every 100 ticks. i = 9, 6, 3, 0 give yellow direction2 fairies
			// and the rest red circle2. x is i*144 modulo (field.Width - 48), shifted by
			// field.Left + 24, so it stays 24 px inside both edges. With a 400-wide field, i = 9
			// gives 1296 % 352 = 240, which is field.Left + 264. field.Width must exceed 48.
			for(int i = 10 ; 0 <= --i ; ) {
				for(int j = 100 ; 0 <= --j ; ) yield return null;
				bool dir = (i % 3) == 0;
				mgrEnemy.create(dir ? CAIF2.direction2 : CAIF2.circle2,
					dir ? CStateFairy.yellowNC : CStateFairy.redNC,
					new Vector2(i * 144 % (field.Width - 48) + field.Left + 24, -16f));
			}
		}
		
		/// <summary>
		/// 個別定義ステージを開始します。4
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <param name="elapsed">前ステージでカウントした値。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator co4(CStageManager entity, CCoRoutineManager mgr, int elapsed) {
			// kedama and yosei run alongside the rest of co4. The blue waves (420 ticks), a
			// 180-tick wait and the gray kedama (400 ticks) add up to about 1000 ticks, which is
			// about when kedama (800) and yosei (1000) finish spawning.
			mgr.Add(kedama(mgr));
			mgr.Add(yosei(mgr));
			// Six waves this time, starting from i = 5 (dir 1, right half) and ending on the left
			// half with i = 0.
			for(int i = 6 ; 0 <= --i ; ) {
				int dir = i & 1;
				float x = center.X * (dir + .5f);
				IState ai = dir == 0 ? CAIF6.left : CAIF6.right;
				for(int j = 7 ; 0 <= --j ; ) {
					CCharacter enemy = mgrEnemy.create(ai, CStateFairy.blueNB,
						new Vector2(x + CStaticRandom.random.Next(-50, 50), -4f));
					enemy.velocity = new Vector2(0f, 1.7f);
					for(int k = 10 ; 0 <= --k ; ) yield return null;
				}
			}
			for(int i = 180 ; 0 <= --i ; ) yield return null;
			// 40 gray kedama spawn one every 10 ticks just outside alternate sides of the field.
			// Even i enter from the left moving +4 and odd i from the right moving -4, and both
			// fall at 2. y is ((i*36) % center.Y) - 48, because % binds before -.
			for(int i = 40 ; 0 <= --i ; ) {
				for(int j = 10 ; 0 <= --j ; ) yield return null;
				CCharacter enemy = mgrEnemy.create(CAIK1.blue, CStateKedama.gray,
					new Vector2 ((i & 1) == 0 ? field.Left - 12 : field.Right + 12,
						(i * 36) % center.Y - 48f));
				enemy.velocity = new Vector2((4 * ((i & 1) == 0 ? 1 : -1)), 2f);
			}
			for(int i = 240 ; 0 <= --i ; ) yield return null;
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 112, rect.Right - 112, i, 1f);
				mgrEnemy.create(CAIF4.instance, CStateFairy.redND, new Vector2(x, -16f));
			}
			for(int i = 30 ; 0 <= --i ; ) yield return null;
			for(int i = 2 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 64, rect.Right - 64, i, 1f);
				mgrEnemy.create(CAIF5.instance, CStateFairy.blackND, new Vector2(x, -16f));
			}
			for(int i = 80 ; 0 <= --i ; ) yield return null;
			// Five black fairies for i = 4 down to 0, with 48 px margins and 4f instead of 1f as
			// the last lerpClampLinear argument.
			for(int i = 5 ; 0 <= --i ; ) {
				Rectangle rect = field;
				float x = CInterpolate.lerpClampLinear (
					rect.Left + 48, rect.Right - 48, i, 4f);
				mgrEnemy.create(CAIF5.instance, CStateFairy.blackND, new Vector2(x, -16f));
			}
			for(int i = 540 ; 0 <= --i ; ) yield return null;
			// The boss sequence begins after 540 quiet ticks.
			mgr.Add(coBoss(entity, mgr));
		}
		
		/// <summary>
		/// ボス戦開始処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr) {
			SpriteFont font = null;
			CTalkEventData talkA = null, talkB = null;
			int phaseAppear = 0, phaseBGMChange = 0, phaseResult = 0;
			// Each player pair gets its own talk data, font, and the talk event indices at which
			// the boss appears, the BGM changes and the result starts. A type not listed leaves
			// nulls and zeros, so each index wait in the overload below passes at once.
			switch(CPlayer.instance.type) {
				case EPlayer.nitoriMomiji:
					talkA = CONTENT.talk3_1_NitoriMomiji;
					talkB = CONTENT.talk3_2_NitoriMomiji;
					font = CONTENT.texFontTalkNM1_3;
					phaseAppear = 5;
					phaseBGMChange = 14;
					phaseResult = 3;
					break;
				case EPlayer.cirnoSuwako:
					talkA = CONTENT.talk3_1_CirnoSuwako;
					talkB = CONTENT.talk3_2_CirnoSuwako;
					font = CONTENT.texFontTalkCS1_3;
					phaseAppear = 6;
					phaseBGMChange = 11;
					phaseResult = 3;
					break;
				case EPlayer.keineMokou:
					talkA = CONTENT.talk3_1_MokouKeine;
					talkB = CONTENT.talk3_2_MokouKeine;
					font = CONTENT.texFontTalkKM1_3;
					phaseAppear = 6;
					phaseBGMChange = 12;
					phaseResult = 2;
					break;
			}
			// Passing eight arguments selects the overload below, which runs as a separate
			// coroutine.
			mgr.Add(coBoss(entity, mgr, font, talkA, talkB, phaseAppear, phaseBGMChange, phaseResult));
			yield return null;
		}
		
		/// <summary>
		/// ボス戦開始処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ。</param>
		/// <param name="mgr">コルーチン管理オブジェクト。</param>
		/// <param name="font">会話表示フォント。</param>
		/// <param name="talkA">会話イベントデータ 1。</param>
		/// <param name="talkB">会話イベントデータ 2。</param>
		/// <param name="phaseAppear">ボス出現フェイズ。</param>
		/// <param name="phaseBGMChange">BGM 変更フェイズ。</param>
		/// <param name="phaseResult">勝利フェイズ。</param>
		/// <returns>列挙子。</returns>
		private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr,
			SpriteFont font, CTalkEventData talkA, CTalkEventData talkB,
			int phaseAppear, int phaseBGMChange, int phaseResult) {
			vanishEnemyAndShot();
			// talkA drives the start of the fight: the boss spawns once the event index reaches
			// phaseAppear, and the BGM switches to track 7 at phaseBGMChange.
			CEventManager.instance.start(font, talkA);
			while(CEventManager.instance.index < phaseAppear) yield return null;
			IEntity boss = mgrEnemy.create(CStateOrochiB.instance, CStateBoss.orochi,
				new Vector2(center.X + 64, -32f));
			while(CEventManager.instance.index < phaseBGMChange) yield return null;
			changeBGM (
				entity,
				EAudioIndex.BGM_Tr7);
			// The do-while yields at least once, then waits until the talk has ended and the boss
			// has reached CState.empty.
			do yield return null;
			while(CEventManager.instance.isEventRunning || boss.currentState != CState.empty);
			
			// talkB runs after the fight. The stage result starts at index phaseResult while the
			// talk continues, and the clear flag is set only once the talk has finished.
			CEventManager.instance.start(font, talkB);
			while(CEventManager.instance.index < phaseResult) yield return null;
			CStageResult.instance.start();
			while(CEventManager.instance.isEventRunning) yield return null;
			CVolatileData.currentStageResult.clear = true;
		}
		
		#endregion
	}
}
