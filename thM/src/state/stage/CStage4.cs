/*
 * Scripts stage 4 as a chain of coroutines on the shared CCoRoutineManager. setup loads the
 * stage's background model, camera path and fog before the base setup runs. coStage queues co1,
 * which shows the logo and later queues co2. Each step of the main chain (co2, co3, co4, coBoss)
 * queues the next one near its end. The wave helpers coYoseiL, coYoseiL2, coYoseiLL and coKedamaA
 * are queued without being awaited, so the main chain keeps its own countdowns while they spawn.
 * All timing is counted in yields, and the stage ends when the second boss talk has finished and
 * the clear flag is set.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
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
using brarozo.thM.state.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.boss.ocoral;
using brarozo.thM.state.chr.enemy.move.zako.f00.f2;
using brarozo.thM.state.chr.enemy.move.zako.f00.f4;
using brarozo.thM.state.chr.enemy.move.zako.f00.f7;
using brarozo.thM.state.chr.enemy.move.zako.f00.f8;
using brarozo.thM.state.chr.enemy.move.zako.f00.f9;
using brarozo.thM.state.chr.enemy.move.zako.f10.f10;
using brarozo.thM.state.chr.enemy.move.zako.k00.k01;
using brarozo.thM.state.chr.enemy.move.zako.k00.k02;
using brarozo.thM.state.chr.enemy.move.zako.k00.k04;

namespace brarozo.thM.state.stage
{
    /// <summary>
    /// ステージ4です。
    /// </summary>
    internal sealed class CStage4 : CStageBase
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        private CStage4() : base(EAudioIndex.BGM_Tr8)
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 次のシーンを返します。
        /// </summary>
        protected override IState nextStage
        { get { return CStage5.instance; } }

        /// <summary>
        /// 表示する矩形を返します。
        /// </summary>
        public override Rectangle stageLogoRect
        { get { return new Rectangle(544, 120, 418, 100); } }

        #endregion

        #region メソッド

        /// <summary>
        /// 初期化処理を実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        /// <param name="privateMembers">エンティティに渡される内部情報。</param>
        public override void setup(CStageManager entity, object privateMembers)
        {
            // All stage-specific data (id, background model, camera path, fog) is set before the
            // shared base setup runs.
            entity.stageId = 4;
            CBGModelManager.instance.create(CONTENT.modelBGStep);
            CCameraPath.instance.setData(CONTENT.cpiStep_1);
            CFogAnimation.instance.setData(CONTENT.fogStep_1);
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        protected override IEnumerator coStage(CStageManager entity,
            CCoRoutineManager mgr)
        {
            // The first yield delays co1 by one resumption, and the last keeps coStage alive for
            // one more resumption after co1 is queued.
            yield return null;
            mgr.Add(co1(entity, mgr));
            yield return null;
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator co1(CStageManager entity, CCoRoutineManager mgr)
        {
            showStageLogo();
            // The countdown idiom --i >= 0 runs its body exactly as many times as the start value:
            // from 600, i takes 599 down to 0, so the logo gets 600 yields before co2 starts.
            // Every wait below uses the same idiom.
            for (int i = 600; --i >= 0; ) { yield return null; }
            mgr.Add(co2(entity, mgr));
            yield return null;
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator co2(CStageManager entity, CCoRoutineManager mgr)
        {
            mgrEnemy.create(CAIF9.instance, CStateFairy.redNC,
                new Vector2(field.Center.X, field.Top - 20));
            for (int fairyWaitA = 180; --fairyWaitA >= 0; ) { yield return null; }
            // i is 1 and then 0, so this spawns one fairy 64 right of the centre and then one 64
            // left of it.
            for (int i = 2 - 1; i >= 0; --i) { mgrEnemy.create(CAIF9.instance,
                CStateFairy.redNC, new Vector2(field.Center.X + 64 * (i == 0 ?
                -1 : 1), field.Top - 20)); }
            for (int fairyWaitB = 180; --fairyWaitB >= 0; ) { yield return null; }
            mgrEnemy.create(CAIF9.instance, CStateFairy.redNC,
                new Vector2(field.Center.X, field.Top - 20));
            // Spawns 14 kedama, one every 10 yields, with fairyCounter running from 13 down to 0.
            // Its low bit picks the side: even values enter 12 past the left edge moving right
            // (+4), and odd values enter past the right edge moving left (-4). All of them sink by
            // 2.
            for (int fairyCounter = 14; --fairyCounter >= 0; )
            {
                for (int kedamaWait = 10; --kedamaWait >= 0; ) { yield return null; }
                // The height wraps fairyCounter * 36 by center.Y and then subtracts 48. For
                // fairyCounter 3 that is 108 % center.Y - 48, which is 60 whenever center.Y
                // exceeds 108.
                CCharacter kedama = mgrEnemy.create(CAIK1.aqua, CStateKedama.gray,
                    new Vector2((fairyCounter & 1) == 0
                        ? field.Left - 12 : field.Right + 12,
                    fairyCounter * 36 % center.Y - 48));
                kedama.velocity = new Vector2(4 * ((fairyCounter & 1) == 0 ? 1 : -1), 2);
            }
            // coYoseiLL starts here and coYoseiL starts 80 yields later. Neither is awaited, so
            // the 1900-yield wait after them is what holds this chain back while they spawn.
            mgr.Add(coYoseiLL(entity, mgr));
            for (int spawnWait = 80; --spawnWait >= 0; ) { yield return null; }
            mgr.Add(coYoseiL(entity, mgr));
            for (int yoseiWait = 1900; --yoseiWait >= 0; ) { yield return null; }
            // Four rounds, 20 yields apart, each spawning a mirrored pair of slow blue fairies 208
            // either side of the field centre and 80 above its middle.
            for (int loopCount = 4; --loopCount >= 0; )
            {
                for (int j = 2 - 1; j >= 0; --j)
                {
                    mgrEnemy.create(CAIF7.Slow, CStateFairy.blueNA, new Vector2(
                        field.Center.X + 208 * (j == 0 ? 1.0f : -1.0f),
                        field.Center.Y - 80));
                }
                for (int finalWaitA = 20; --finalWaitA >= 0; ) { yield return null; }
            }
            for (int finalWaitB = 200; --finalWaitB >= 0; ) { yield return null; }
            // No yield follows, so co2 finishes in the same resumption that queues co3.
            mgr.Add(co3(entity, mgr));
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator co3(CStageManager entity, CCoRoutineManager mgr)
        {
            vanishEnemyAndShot();
            CCharacter boss = mgrEnemy.create(CStateCoralA.instance,
                CStateBoss.coral, new Vector2(center.X - 224.0f, 48.0f));
            // elapsed counts the yields spent while the mid-boss lives. The do-while yields once
            // before its first state check, so elapsed is at least 1. The loop ends when the
            // boss's state becomes CState.empty.
            int elapsed = 0;
            do
            {
                ++elapsed;
                yield return null;
            }
            while (boss.currentState != CState.empty);
            for (int i = 100; --i >= 0; ) { yield return null; }
            // The mid-boss duration is passed to co4 as elapsed.
            mgr.Add(co4(entity, mgr, elapsed));
            yield return null;
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator co4(CStageManager entity, CCoRoutineManager mgr, int elapsed)
        {
            // coKedamaA spawns its 120 kedama alongside the waves scripted here.
            mgr.Add(coKedamaA(entity, mgr));
            for (int introWait = 200; --introWait >= 0; ) { yield return null; }
            mgrEnemy.create(CAIF9.instance, CStateFairy.redNC,
                new Vector2(field.Center.X, field.Top - 20));
            for (int logoWait = 240; --logoWait >= 0; ) { yield return null; }
            mgr.Add(coYoseiL2(entity, mgr));
            for (int yoseiWait = 600; --yoseiWait >= 0; ) { yield return null; }
            // sideIndex is 1 and then 0. The first pass uses sideY = field.Top and waits 200
            // yields after each formation. The second pass uses field.Top - 96 and waits 200 - 30
            // * (-1) = 230 yields. Each pass places one CAIF10 formation 32 outside the left edge,
            // then one 32 outside the right.
            for (int sideIndex = 2; --sideIndex >= 0; )
            {
                float sideY = field.Top + 96 * (sideIndex - 1);
                int sideShotCount = 200 - 30 * (sideIndex - 1);
                CAIF10.create(new Vector2(field.Left - 32, sideY), 3.0f,
                    CAIF10.RedParentSecond, CAIF10.BlueAttackerFirst, CAIF10.BlueAttackerFirst);
                for (int leftShotTimer = sideShotCount; --leftShotTimer >= 0; ) { yield return null; }
                CAIF10.create(new Vector2(field.Right + 32, sideY), 3.0f,
                    CAIF10.RedParentSecond, CAIF10.BlueAttackerFirst, CAIF10.BlueAttackerFirst);
                for (int rightShotTimer = sideShotCount; --rightShotTimer >= 0; ) { yield return null; }
            }
            for (int sweepWait = 220; --sweepWait >= 0; ) { yield return null; }
            // Both sides launch black formations in the same resumption, passing 7.0f where the
            // passes above used 3.0f.
            CAIF10.create(new Vector2(field.Left - 32, field.Top),
                7.0f, CAIF10.BlackParentFirst, CAIF10.BlackAttackerFirst, CAIF10.GreenAttackerSecond);
            CAIF10.create(new Vector2(field.Right + 32, field.Top),
                7.0f, CAIF10.BlackParentFirst, CAIF10.BlackAttackerFirst, CAIF10.GreenAttackerSecond);
            for (int sweepEndWait = 330; --sweepEndWait >= 0; ) { yield return null; }
            // Two rounds, 30 yields apart, each spawning a mirrored pair of slow blue fairies 40
            // above the field's middle.
            for (int waveLoop = 2; --waveLoop >= 0; )
            {
                for (int j = 2 - 1; j >= 0; --j)
                {
                    mgrEnemy.create(CAIF7.Slow, CStateFairy.blueNA,
                        new Vector2(field.Center.X + 208 * (j == 0 ? 1.0f : -1.0f),
                        field.Center.Y - 40));
                }
                for (int waveWait = 30; --waveWait >= 0; ) { yield return null; }
            }
            for (int pauseWait = 180; --pauseWait >= 0; ) { yield return null; }
            // Three rounds, 20 yields apart, of CAIF8.SlowVariant pairs placed 140 above the
            // middle. A 600-yield pause then precedes the boss.
            for (int fairyRowLoop = 3; --fairyRowLoop >= 0; )
            {
                for (int j = 2 - 1; j >= 0; --j)
                {
                    mgrEnemy.create(CAIF8.SlowVariant, CStateFairy.blueNA,
                        new Vector2(field.Center.X + 208 * (j == 0 ? 1.0f : -1.0f),
                        field.Center.Y - 140));
                }
                for (int fairyRowWait = 20; --fairyRowWait >= 0; ) { yield return null; }
            }
            for (int bossWait = 600; --bossWait >= 0; ) { yield return null; }
            mgr.Add(coBoss(entity, mgr));
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coBoss(CStageManager entity,
            CCoRoutineManager mgr)
        {
            // The talk scripts, font and three event indices for the boss are chosen by player
            // type. A type outside the three cases keeps these nulls and zeros, and they are
            // passed on unchanged.
            CTalkEventData talkA = null;
            CTalkEventData talkB = null;
            SpriteFont talkFont = null;
            int phaseAppear = 0;
            int phaseBgmChange = 0;
            int phaseResult = 0;
            switch (CPlayer.instance.type)
            {
                case EPlayer.nitoriMomiji:
                    talkA = CONTENT.talk4_1_NitoriMomiji;
                    talkB = CONTENT.talk4_2_NitoriMomiji;
                    talkFont = CONTENT.texFontTalkNM4_6;
                    // The three phase values are compared with CEventManager.instance.index in the
                    // overload below. The boss appears at phaseAppear, the music changes at
                    // phaseBgmChange, and the result screen starts once talkB reaches phaseResult.
                    phaseAppear = 6;
                    phaseBgmChange = 16;
                    phaseResult = 3;
                    break;
                case EPlayer.cirnoSuwako:
                    talkA = CONTENT.talk4_1_CirnoSuwako;
                    talkB = CONTENT.talk4_2_CirnoSuwako;
                    talkFont = CONTENT.texFontTalkCS4_6;
                    phaseAppear = 6;
                    phaseBgmChange = 18;
                    phaseResult = 2;
                    break;
                case EPlayer.keineMokou:
                    talkA = CONTENT.talk4_1_MokouKeine;
                    talkB = CONTENT.talk4_2_MokouKeine;
                    talkFont = CONTENT.texFontTalkKM4_6;
                    phaseAppear = 7;
                    phaseBgmChange = 18;
                    phaseResult = 2;
                    break;
            }
            mgr.Add(coBoss(entity, mgr, talkFont, talkA, talkB,
                phaseAppear, phaseBgmChange, phaseResult));
            yield return null;
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coBoss(CStageManager entity,
            CCoRoutineManager mgr, SpriteFont font, CTalkEventData talkA,
            CTalkEventData talkB, int phaseAppear, int phaseBGMChange,
            int phaseResult)
        {
            // Talk A starts right after the field is cleared. Each while loop below holds until
            // the event index reaches the given phase. For example, with nitoriMomiji the boss
            // spawns at index 6 and the BGM switches at 16.
            vanishEnemyAndShot();
            CEventManager.instance.start(font, talkA);
            while (CEventManager.instance.index < phaseAppear) { yield return null; }
            CCharacter boss = mgrEnemy.create(CStateCoralB.instance,
                CStateBoss.coral, new Vector2(center.X - 256.0f, -32.0f));
            CCharacter oral = mgrEnemy.create(CAIOral.instance,
                CStateBoss.oral, new Vector2(center.X + 256.0f, -32.0f));
            // The link is set both ways: oral takes boss as its parent and fills the boss's first
            // child slot.
            oral.parent = boss;
            boss.childs[0] = oral;
            while (CEventManager.instance.index < phaseBGMChange) { yield return null; }
            changeBGM(entity, EAudioIndex.BGM_Tr9);
            // Waits at least one yield, then keeps waiting until the talk has stopped running and
            // the boss's state is CState.empty. Either condition alone keeps the loop going.
            do { yield return null; }
            while (CEventManager.instance.isEventRunning ||
                boss.currentState != CState.empty);
            CEventManager.instance.start(font, talkB);
            while (CEventManager.instance.index < phaseResult) { yield return null; }
            // The result screen starts mid-talk, at phaseResult. The clear flag is set only after
            // talkB has stopped running.
            CStageResult.instance.start();
            while (CEventManager.instance.isEventRunning) { yield return null; }
            CVolatileData.currentStageResult.clear = true;
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coYoseiL(CStageManager entity,
            CCoRoutineManager mgr)
        {
            // Row 0 holds the CAIF8 variants and row 1 the CAIF7 variants. i & 1 picks the row,
            // and j picks the variant.
            IState[][] fstate = new IState[][] {
                new IState[] { CAIF8.SlowVariant, CAIF8.MediumVariant, CAIF8.FastVariant },
                new IState[] { CAIF7.Slow, CAIF7.Medium, CAIF7.Fast },
            };
            // Runs four groups of three fairies, with i going from 3 down to 0. Odd i (3 and 1)
            // spawn CAIF7 fairies 208 right of centre, and even i spawn CAIF8 fairies 208 left of
            // it. j runs from 2 down to 0, so the Fast variant comes first. The height is
            // field.Top + 40 + ((i + j) * 100) % 140; for i 3 this gives offsets of 120, 160 and
            // 60 for j 2, 1 and 0. With 120 yields after each fairy and 120 after each group, the
            // whole run spans 1920 yields.
            for (int i = 4; --i >= 0; )
            {
                int dir = ((i & 1) == 0) ? -1 : 1;
                for (int j = 3; --j >= 0; )
                {
                    mgrEnemy.create(fstate[i & 1][j], CStateFairy.blueNA,
                        new Vector2(field.Center.X + 208.0f * dir,
                            field.Top + (40 + (i + j) * 100 % 140)));
                    for (int k = 120; --k >= 0; ) { yield return null; }
                }
                for (int wait = 120; --wait >= 0; ) { yield return null; }
            }
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coYoseiL2(CStageManager entity,
            CCoRoutineManager mgr)
        {
            IState[][] fstate = new IState[][] {
                new IState[] { CAIF8.SlowVariant, CAIF8.MediumVariant, CAIF8.FastVariant },
                new IState[] { CAIF7.Slow, CAIF7.Medium, CAIF7.Fast },
            };
            // Same pattern as coYoseiL with only two groups: i 1 puts CAIF7 fairies on the right
            // and i 0 puts CAIF8 fairies on the left. Fairies are 40 yields apart, with 400 yields
            // after each group.
            for (int i = 2; --i >= 0; )
            {
                int dir = ((i & 1) == 0) ? -1 : 1;
                for (int j = 3; --j >= 0; )
                {
                    mgrEnemy.create(fstate[i & 1][j], CStateFairy.blueNA,
                        new Vector2(field.Center.X + 208.0f * dir,
                            field.Top + (40 + (i + j) * 100 % 140)));
                    for (int k = 40; --k >= 0; ) { yield return null; }
                }
                for (int wait = 400; --wait >= 0; ) { yield return null; }
            }
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coYoseiLL(CStageManager entity,
            CCoRoutineManager mgr)
        {
            // Draws every random spread and scale below from the shared static random source.
            Random rnd = CStaticRandom.random;
            // Indexed by i, which runs from 3 down to 0. The red fairies therefore arrive as
            // CAIF9, CAIF4, CAIF2.circle and then CAIF4, one after each group of 24 kedama.
            IState[] fstate = new IState[] {
                CAIF4.instance, CAIF2.circle, CAIF4.instance, CAIF9.instance
            };
            for (int i = 4; --i >= 0; )
            {
                // Here even i means the right side (+1), the opposite of the convention in
                // coYoseiL.
                int dir = ((i & 1) == 0) ? 1 : -1;
                for (int j = 24; --j >= 0; )
                {
                    IState stateEnemy = CAIK4.aqua;
                    IState stateGraphics = CStateKedama.coral;
                    // j runs from 23 down to 0. Multiples of 3 and every j up to 4 give CAIK2
                    // indigo kedama, 11 per group (0, 3, ..., 21 plus 1, 2 and 4). The other 13
                    // are CAIK4 coral.
                    if ((j % 3 == 0) || (j <= 4))
                    {
                        stateEnemy = CAIK2.instance;
                        stateGraphics = CStateKedama.indigo;
                    }
                    CCharacter enemy = mgrEnemy.create(stateEnemy,
                        stateGraphics, new Vector2(field.Center.X + 208.0f * dir,
                            field.Top - 16));
                    // The base direction (-dir, 3) sinks and points back toward the centre from
                    // the spawn side. It is turned by the random nextBlur amount and then scaled
                    // by rnd.Next(0.4f, 1.2f).
                    enemy.velocity = CVectorUtil.rotate(new Vector2(-dir, 3),
                        rnd.nextBlur(0.3926991f)) * rnd.Next(0.4f, 1.2f);
                    // At 20 yields per kedama, each group takes 480 yields, or 1920 in total.
                    for (int k = 20; --k >= 0; ) { yield return null; }
                }
                mgrEnemy.create(fstate[i], CStateFairy.redND,
                    new Vector2(center.X, -16));
            }
        }

        /// <summary>
        /// コルーチンを実行します。
        /// </summary>
        /// <param name="entity">処理対象のエンティティ。</param>
        private IEnumerator coKedamaA(CStageManager entity,
            CCoRoutineManager mgr)
        {
            // Three passes of 40 kedama, one every 20 yields, for 2400 yields in all. The first
            // pass enters from the left moving (4, 2), the second from the right moving (-4, 2),
            // and the third alternates sides by the low bit of i. Where i % 3 == 0 (14 of the 40
            // in each pass), the kedama is CAIK1.blue drawn gray; otherwise it is CAIK4.aqua drawn
            // ice. Heights use the same wrap as co2.
            for (int i = 40; --i >= 0; )
            {
                for (int t = 20; --t >= 0; ) { yield return null; }
                // The (IState) cast gives the conditional's two branches one common type.
                CCharacter enemy = mgrEnemy.create(
                    (i % 3 == 0) ? (IState)CAIK1.blue : CAIK4.aqua,
                    (i % 3 == 0) ? CStateKedama.gray : CStateKedama.ice,
                    new Vector2(field.Left - 12, i * 36 % center.Y - 48));
                enemy.velocity = new Vector2(4, 2);
            }
            for (int i = 40; --i >= 0; )
            {
                for (int t = 20; --t >= 0; ) { yield return null; }
                CCharacter enemy = mgrEnemy.create(
                    (i % 3 == 0) ? (IState)CAIK1.blue : CAIK4.aqua,
                    (i % 3 == 0) ? CStateKedama.gray : CStateKedama.ice,
                    new Vector2(field.Right + 12, i * 36 % center.Y - 48));
                enemy.velocity = new Vector2(-4, 2);
            }
            for (int i = 40; --i >= 0; )
            {
                for (int t = 20; --t >= 0; ) { yield return null; }
                CCharacter enemy = mgrEnemy.create(
                    (i % 3 == 0) ? (IState)CAIK1.blue : CAIK4.aqua,
                    (i % 3 == 0) ? CStateKedama.gray : CStateKedama.ice, new Vector2(
                        (i & 1) == 0 ? field.Left - 12 : field.Right + 12,
                        i * 36 % center.Y - 48));
                enemy.velocity = new Vector2(4 * ((i & 1) == 0 ? 1 : -1), 2);
            }
        }

        /// <summary>
        /// 唯一のインスタンスです。
        /// </summary>
        public static readonly brarozo.nineball.state.IState<CStageManager,
            object> instance = new CStage4();

        #endregion
    }
}
