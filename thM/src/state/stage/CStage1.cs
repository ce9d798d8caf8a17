/*
 * Stage one's state: setup records the stage id and loads the forest background, camera path and
 * fog before the base setup runs. The stage script is a chain of coroutines: coStage adds co1, and
 * co1, co2, co3 and coBoss each add the next one to the coroutine manager once their own timeline
 * ends, finishing with co4. Each coroutine waits by yielding null a counted number of times and
 * spawns enemies through mgrEnemy. co3 also starts coKedama, which runs alongside it, and both
 * shorten their waves by how long the first boss stayed. co4 runs the talk events, the boss fight
 * and the result, then sets the clear flag.
 */
namespace brarozo.thM.state.stage
{
    using System.Collections;
    using brarozo.nineball.data.content;
    using brarozo.nineball.entity;
    using brarozo.nineball.entity.manager;
    using brarozo.nineball.state;
    using brarozo.thM.CL.entity.animation;
    using brarozo.thM.CL.entity.fryweight;
    using brarozo.thM.CPD.talk;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.manager;
    using brarozo.thM.entity.game.manager.talk;
    using brarozo.thM.state.chr.enemy.anime;
    using brarozo.thM.state.chr.enemy.move.boss.marisa;
    using brarozo.thM.state.chr.enemy.move.zako.f00.f1;
    using brarozo.thM.state.chr.enemy.move.zako.f00.f2;
    using brarozo.thM.state.chr.enemy.move.zako.k00.k01;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// グーグーぐるぐる森!
    /// </summary>
    internal sealed class CStage1 : CStageBase
    {
        // —— 静的フィールド ——

        /// <summary>
        /// ステージ状態のインスタンスを取得します。
        /// </summary>
        /// <seealso cref="IState{object, object}"/>
        /// <seealso cref="CState{CEntity, Type}"/>
        public static readonly IState<CStageManager, object> instance = new CStage1();

        // ** PROPERTY

        // public

        /// <summary>次のステージを取得します。</summary>
        protected override IState nextStage { get { return CStage2.instance; } }

        /// <summary>
        /// ステージ名の表示枠を取得します。
        /// </summary>
        /// <returns>
        /// ステージ名の表示枠。
        /// </returns>
        /// <seealso cref="CStageBase.stageLogoRect"/>
        /// <remarks>
        /// 派生クラスでプロパティをオーバーライドしてください。
        /// </remarks>
        public override Rectangle stageLogoRect
        {
            get
            {
                // CAIStageLogo uses this region of the logo texture as its source rectangle and
                // draws it at 0.625 scale.
                return new Rectangle(0, 0, 0x245, 0x78);
            }
        }

        // ** METHOD

        // private

        /// <summary>
        /// 隠蔽コンストラクタ。
        /// </summary>
        private CStage1() : base(EAudioIndex.BGM_Tr2)
        {
        }

        // ** COROUTINE

        // public

        /// <summary>
        /// ステージの初期化を行います。
        /// </summary>
        /// <param name="entity">
        /// この状態を操作する <see cref="CStageManager"/>。
        /// </param>
        /// <param name="privateMembers">
        /// EppGameState内に定義されたprivateメンバ。
        /// </param>
        public override void setup(CStageManager entity, object privateMembers)
        {
            entity.stageId = 1;
            CBGModelManager.instance.create(CONTENT.modelBGForest);
            CCameraPath.instance.setData(CONTENT.cpiForest_1);
            CFogAnimation.instance.setData(CONTENT.fogForest_1);
            // The base setup runs only after the stage id, background model, camera path and fog
            // data have been set.
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// ステージをコルーチンで変化させます。このメソッドはコルーチンです。
        /// </summary>
        /// <param name="entity">
        /// この状態を操作する <see cref="CStageManager"/>。
        /// </param>
        /// <param name="mgr">コルーチンマネージャ。</param>
        /// <returns></returns>
        protected override IEnumerator coStage
            (CStageManager entity, CCoRoutineManager mgr)
        {
            yield return null;
            mgr.Add(co1(entity, mgr));
            yield return null;
        }

        private IEnumerator co1(CStageManager entity, CCoRoutineManager mgr)
        {
            // The countdown form runs the body exactly 180 times (i goes 179 down to 0), and every
            // wait loop in this class works the same way.
            for (int i = 180; --i >= 0; ) yield return null;
            const int LOOP = 2;
            // j runs 1 and then 0, so the first wave spawns in the half that is offset by center.X
            // and the second wave spawns in the other half.
            for (int j = LOOP; --j >= 0; )
            {
                for (int k = 5; --k >= 0; )
                {
                    for (int l = 20; --l >= 0; ) yield return null;
                    // As an example, with center.X = 320, k = 4 and j = 1 give x = 400 % 320 + 320
                    // = 400. Because k % 3 cycles, the y offsets are staggered between 0, -20 and
                    // -40.
                    mgrEnemy.create(CAIF1.soft, CStateFairy.greenNB,
                        new Vector2((k + 1) * 80 % center.X + center.X * j,
                        -20 * (k % 3)));
                }
                for (int n = 30; --n >= 0; ) yield return null;
            }
            for (int i = 500; --i >= 0; ) yield return null;
            showStageLogo();
            for (int i = 600; --i >= 0; ) yield return null;
            // The next part of the stage starts only after this coroutine has reached this point,
            // so the stages of the script never overlap.
            mgr.Add(co2(entity, mgr));
            yield return null;
        }

        private IEnumerator co2(CStageManager entity, CCoRoutineManager mgr)
        {
            for (int side = 2; --side >= 0; )
            {
                // side == 0 maps to -1, so the first pass (side = 1) puts the red fairy 128 to the
                // right of center and the second pass puts it 128 to the left.
                mgrEnemy.create(CAIF2.circle, CStateFairy.redNC,
                    new Vector2(center.X + 128 * (side == 0 ? -1 : 1), -16));
                for (int softIndex = 8; --softIndex >= 0; )
                {
                    for (int softDelay = 30; --softDelay >= 0; ) yield return null;
                    mgrEnemy.create(CAIF1.soft, CStateFairy.greenNB,
                        new Vector2((softIndex + 1) * 80 % center.X + center.X * side,
                        -20 * (softIndex % 3)));
                }
                for (int waitFrames = 180; --waitFrames >= 0; ) yield return null;
            }
            for (int i = 2; --i >= 0; )
            {
                // Both yellow fairies are created in the same step, with no wait between them, one
                // on each side of center.
                mgrEnemy.create(CAIF2.direction, CStateFairy.yellowNC,
                    new Vector2(center.X + 128 * (i == 0 ? -1 : 1), -16));
            }
            for (int fairyIndex = 2; --fairyIndex >= 0; )
            {
                // The center red fairy is added only on the second pass. The first pass sends the
                // twelve green fairies by themselves.
                if (fairyIndex == 0) mgrEnemy.create(CAIF2.circle,
                     CStateFairy.redNC, new Vector2(center.X, -16));
                for (int greenIndex = 12; --greenIndex >= 0; )
                {
                    for (int greenDelay = 15; --greenDelay >= 0; ) yield return null;
                    mgrEnemy.create(CAIF1.soft, CStateFairy.greenNB,
                        new Vector2((greenIndex + 1) * 80 % center.X + center.X * fairyIndex,
                        -20 * (greenIndex % 3)));
                }
            }
            for (int finalWait = 300; --finalWait >= 0; ) yield return null;
            mgr.Add(co3(entity, mgr));
            yield return null;
        }

        private IEnumerator co3(CStageManager entity, CCoRoutineManager mgr)
        {
            vanishEnemyAndShot();
            // The first boss appears here, after the field has been cleared of enemies and shots.
            IEntity boss = mgrEnemy.create(CStateMarisaA.instance,
                CStateBoss.marisa, new Vector2(center.X + 64, -32));
            int elapsed = 0;
            do
            { // ボスが退場しきるまで
                // elapsed counts the steps until the boss reaches the empty state. That count then
                // shortens both the fairy wave below and the kedama wave.
                elapsed++; yield return null;
            }
            while (boss.currentState != empty);
            // coKedama runs in parallel with the rest of co3 and does not start the next part of
            // the stage.
            mgr.Add(coKedama(elapsed));
            // The spawn count uses integer division. For example, elapsed = 1500 gives 27 - 15 =
            // 12 fairies 100 steps apart, and elapsed ≥ 2700 skips the loop entirely.
            for (int i = 27 - elapsed / 100; --i >= 0; )
            {
                for (int j = 100; --j >= 0; ) yield return null;
                // Every third index (i % 3 == 0) spawns a yellow direction fairy, and the other
                // indices spawn red circle fairies.
                bool dir = i % 3 == 0;
                // The modulo by Width - 48 plus the 24 offset keeps x between field.Left + 24 and
                // field.Left + field.Width - 25.
                mgrEnemy.create(dir ? CAIF2.direction : CAIF2.circle,
                    dir ? CStateFairy.yellowNC : CStateFairy.redNC,
                    new Vector2(i * 144 % (field.Width - 48) + field.Left + 24, -16));
            }
            for (int i = 300; --i >= 0; ) yield return null;
            const int LOOP1 = 2;
            for (int j = LOOP1; --j >= 0; )
            { // メインのループだよ☆×2〔《
                // As in co2, the center red fairy appears only on the second of the two passes.
                if (j == 0) mgrEnemy.create(CAIF2.circle,
                     CStateFairy.redNC, new Vector2(center.X, -16));
                for (int k = 12; --k >= 0; )
                {
                    for (int l = 15; --l >= 0; ) yield return null;
                    mgrEnemy.create(CAIF1.soft, CStateFairy.greenNB,
                        new Vector2((k + 1) * 80 % center.X + center.X * j,
                        -20 * (k % 3)));
                }
            }
            for (int i = 60; --i >= 0; ) yield return null;
            mgrEnemy.create(CAIF2.direction, CStateFairy.yellowNC,
                new Vector2(center.X - 128, -16));
            mgrEnemy.create(CAIF2.circle, CStateFairy.redNC,
                new Vector2(center.X + 128, -16));
            for (int i = 2; --i >= 0; )
            {
                for (int k = 10; --k >= 0; )
                {
                    for (int l = 12; --l >= 0; ) yield return null;
                    mgrEnemy.create(CAIF1.soft, CStateFairy.greenNB,
                        new Vector2((k + 1) * 80 % center.X + center.X * i,
                        -20 * (k % 3)));
                }
            }
            // This is the one hard green fairy. Its x follows the soft fairies' formula with (k +
            // 1) * 80 = 800, placed on the half offset by center.X.
            mgrEnemy.create(CAIF1.hard, CStateFairy.greenNB,
                new Vector2(800 % center.X + center.X, -20));
            for (int i = 330; --i >= 0; ) yield return null;
            // The coroutine ends with yield break right after this line, which leaves coBoss to
            // continue the stage.
            mgr.Add(coBoss(entity, mgr));
            yield break;
        }

        private IEnumerator coBoss(CStageManager entity, CCoRoutineManager mgr)
        {
            CTalkEventData talkA, talkB;
            SpriteFont font;
            int phaseAppear, phaseBGMChange, phaseResult;
            // The default label shares the first case, so any other player type uses that case's
            // talk data, font and event indices.
            switch (CPlayer.instance.type)
            {
                default:
                case EPlayer.nitoriMomiji:
                    talkA = CONTENT.talk1_1_NitoriMomiji;
                    talkB = CONTENT.talk1_2_NitoriMomiji;
                    font = CONTENT.texFontTalkNM1_3;
                    // phaseAppear, phaseBGMChange and phaseResult are event indices in the talk
                    // scripts that co4 waits for. They differ per script because each script has
                    // its own length.
                    phaseAppear = 6;
                    phaseBGMChange = 18;
                    phaseResult = 2;
                    break;
                case EPlayer.cirnoSuwako:
                    talkA = CONTENT.talk1_1_CirnoSuwako;
                    talkB = CONTENT.talk1_2_CirnoSuwako;
                    font = CONTENT.texFontTalkCS1_3;
                    phaseAppear = 5;
                    phaseBGMChange = 11;
                    phaseResult = 2;
                    break;
                case EPlayer.keineMokou:
                    talkA = CONTENT.talk1_1_MokouKeine;
                    talkB = CONTENT.talk1_2_MokouKeine;
                    font = CONTENT.texFontTalkKM1_3;
                    phaseAppear = 4;
                    phaseBGMChange = 11;
                    phaseResult = 2;
                    break;
            }
            mgr.Add(co4(entity, mgr, font, talkA, talkB,
                phaseAppear, phaseBGMChange, phaseResult));
            yield return null;
        }

        private IEnumerator co4(CStageManager entity, CCoRoutineManager mgr,
            SpriteFont font, CTalkEventData talkA, CTalkEventData talkB,
            int phaseAppear, int phaseBGMChange, int phaseResult)
        {
            // Enemies and shots are cleared before the pre-battle talk starts.
            vanishEnemyAndShot();
            CEventManager.instance.start(font, talkA);
            while (CEventManager.instance.index < phaseAppear) yield return null;
            // The second boss is created only after the talk has reached the event index
            // phaseAppear.
            IEntity boss = mgrEnemy.create(CStateMarisaB.instance,
                CStateBoss.marisa, new Vector2(center.X + 64, -32));
            while (CEventManager.instance.index < phaseBGMChange) yield return null;
            // The music changes to the boss track once the talk reaches phaseBGMChange.
            changeBGM(entity, EAudioIndex.BGM_Tr3);
            // The do-while yields at least once, then keeps waiting until the talk has ended and
            // the boss has left the field by reaching the empty state.
            do yield return null;
            while (CEventManager.instance.isEventRunning ||
                boss.currentState != empty);
            // The post-battle talk starts here, and the result display begins when it reaches
            // phaseResult.
            CEventManager.instance.start(font, talkB);
            while (CEventManager.instance.index < phaseResult) yield return null;
            // 戦闘結果
            CStageResult.instance.start();
            while (CEventManager.instance.isEventRunning) yield return null;
            // クリアしたフラグを立てる〔《
            CVolatileData.currentStageResult.clear = true;
            // co4 adds no further coroutine, so the stage script ends here, once the clear flag
            // has been set.
            yield break;
        }

        private IEnumerator coKedama(int elapsed)
        {
            bool easy = CVolatileData.difficulty == EDifficulty.easy;
            // Only the last 15 iterations (i = 14 to 0) spawn anything, so the earlier iterations
            // act as a lead-in delay. For example, elapsed = 800 gives 30 iterations, which makes
            // 15 × 80 = 1200 steps of waiting before the first kedama.
            for (int i = 40 - elapsed / 80; --i >= 0; )
            {
                for (int j = 80; --j >= 0; ) yield return null;
                if (i >= 15) continue;
                // On easy difficulty only i = 12, 9, 6, 3 and 0 spawn, which gives five kedama
                // instead of fifteen.
                if (easy && i % 3 != 0) continue;
                CCharacter c = mgrEnemy.create(
                    CAIK1.aqua, CStateKedama.gray,
                    new Vector2((i & 1) == 0 ?
                    field.Left - 12 : field.Right + 12,
                     i * 36 % center.Y - 48));
                // Even indices enter 12 outside the left edge and move right, while odd indices
                // enter from the right and move left. Both drift downward at 2 per update.
                c.velocity = new Vector2(4 * ((i & 1) == 0 ? 1 : -1), 2);
            }
            yield break;
        }
    }
}
