/*
 * Holds the single boss life gauge. start binds it to a character, splits that character's maxLife
 * evenly across the list of phase states and switches the gauge into CStateGauge. The current
 * phase's share of life is read through unitLife as a remainder, and forceNextPhase drops life
 * just below the current phase boundary. The timer display is a child entity whose state is set
 * separately by startTimer, and Dispose clears the character and phase references.
 */
namespace brarozo.thM.entity.game.manager
{
    using brarozo.nineball.data.content;
    using brarozo.nineball.entity;
    using brarozo.nineball.entity.fonts;
    using brarozo.nineball.state;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.manager.gauge;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>ボスゲージ</summary>
    internal sealed class CGauge : CEntity
    {
        /// <summary>ボスゲージのインスタンス</summary>
        public static readonly CGauge instance = new CGauge();

        /// <summary>タイマー数値のエンティティ</summary>
        public readonly CEntity timerView;

        /// <summary>ゲージフェーズの残り回数表示</summary>
        public readonly CFont lifeBarView;

        /// <summary>対象となるキャラ</summary>
        public CCharacter character { get; private set; }

        /// <summary>制限時間表示</summary>
        public int timer;

        /// <summary>1つ前のライフ</summary>
        public int prevLife;

        /// <summary>
        /// Rectangle handed in through start and stored as given.
        /// </summary>
        public Rectangle nameRect;
        

        /// <summary>クラスを初期化</summary>
        private CGauge()
        {
            lifeBarView = new CFont(CONTENT.texFontTimer.src);
            timer = 99;
            timerView = new CEntity(null, this)
            {
                allowSameState = true
            };
            lifeBarView.nextState = brarozo.nineball.state.CState.empty;
            
        }

        /// <summary>
        /// ゲージフェーズの残り回数数、制限時間、その他ゲージ用変数をセットし、有効化します。
        /// どのスレッドから呼んでも安全です。
        /// </summary>
        /// <param name="chr">対象となるキャラ</param>
        /// <param name="stateList">残りゲージフェーズ</param>
        public void start(CCharacter chr, IState[] stateList, Rectangle nameRect)
        {
            character = chr;
            this.stateList = stateList;
            this.nameRect = nameRect;
            int stateCount = stateList.Length;
            timer = 99;
            // Integer division: maxLife 3000 over 3 phases gives 1000 per phase, and 3001 also
            // gives 1000. An empty stateList throws DivideByZeroException here.
            unitMaxLife = chr.maxLife / stateCount;
            nextState = CStateGauge.instance;
            // Shows the phases left after the current one as two digits; for example, 3 states
            // show 02.
            lifeBarView.text = (stateCount - 1).ToString("D2");

        }

        /// <summary>ゲージを破壊します。</summary>
        public override void Dispose()
        {
            base.Dispose();
            character = null;
            stateList = null;
        }

        /// <summary>タイマーを起動します。どのスレッドから呼んでも安全です。</summary>
        public void startTimer()
        {
            timerView.nextState = CAITimer.instance;
        }

        /// <summary>制限時間ゼロで即倒しシーケンスを発動させます。</summary>
        public void forceNextPhase()
        {
            // Rounds life down to the phase boundary and subtracts one. Life 2500 with unitMaxLife
            // 1000 becomes 1999, so unitLife reads 999. Life below one phase, such as 500, becomes
            // -1.
            character.life = character.life / unitMaxLife * unitMaxLife - 1;
        }

        /// <summary>有効なライフポイント</summary>
        public int unitLife { get { return character.life % unitMaxLife; } }

        /// <summary>1フェーズ中の最大ライフ</summary>
        public int unitMaxLife { get; private set; }

        /// <summary>ゲージフェーズの残り回数</summary>
        /// <remarks>
        /// Length-1で残り回数になる
        /// CBosGaugeを使っている限りはフレキシブルな構造を想定しない。
        /// 途中変更した場合動作は保証しない。
        /// </remarks>
        public IState[] stateList { get; private set; }
    }

}
