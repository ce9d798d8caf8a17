namespace brarozo.thM.state.stage
{
    using brarozo.nineball.data;
    using brarozo.nineball.data.content;
    using brarozo.nineball.entity;
    using brarozo.nineball.entity.graphics;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.manager;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// ステージロゴをフレームインアウトさせる状態です。
    /// </summary>
    internal sealed class CAIStageLogo : CState<CEntity, CStageBase>
    {
        // #define
        private const int FADETIME = 180;

        // ref
        private readonly float alphaStart;
        private readonly float alphaEnd;
        private readonly float xStart;
        private readonly float xEnd;
        private readonly Texture2D stageLogo;
        private readonly CSpriteManager sprite;
        private readonly float layer;

        // readonly
        /// <summary>攻撃状態のインスタンスを取得します。</summary>
        /// <seealso cref="IState{object, object}"/>
        /// <seealso cref="CState{CEntity, Type}"/>
        public static readonly IState<CEntity, CStageBase>
            attack = new CAIStageLogo(
                0, 1, CFrame.instance.center.X,
                CFrame.instance.center.X);
        /// <summary>減衰状態のインスタンスを取得します。</summary>
        /// <seealso cref="IState{object, object}"/>
        /// <seealso cref="CState{CEntity, Type}"/>
        private static readonly IState<CEntity, CStageBase>
            decay = new CAIStageLogo(
                1, 1, CFrame.instance.center.X,
                CFrame.instance.center.X);
        /// <summary>持続状態のインスタンスを取得します。</summary>
        /// <seealso cref="IState{object, object}"/>
        /// <seealso cref="CState{CEntity, Type}"/>
        private static readonly IState<CEntity, CStageBase>
            sustain = new CAIStageLogo(
                1, 0, CFrame.instance.center.X,
                CFrame.instance.center.X);

        // ** METHOD

        // private

        private CAIStageLogo(float alphaStart, float alphaEnd,
            float xStart, float xEnd)
        {
            // These are read once, when the static attack/decay/sustain instances are built on
            // first use of this type, so CONTENT and CGame.sprite must already be set by then.
            stageLogo = CONTENT.texTextStageLogo;
            sprite = CGame.sprite;
            layer = ELayer.fieldInfomation.getLayer();
            this.alphaStart = alphaStart;
            this.alphaEnd = alphaEnd;
            this.xStart = xStart;
            this.xEnd = xEnd;
        }

        // public
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <seealso cref="IState{object, Type}.setup"/>
        /// <seealso cref="CState{CEntity, Type}.setup"/>
        /// <remarks>
        /// 状態が開始される直前に実行されます。<br />
        /// 状態遷移を防ぎたい場合は、状態遷移命令を行わなければ良いだけです。
        /// </remarks>
        public override void setup(CEntity entity, CStageBase privateMembers)
        {
            // Each phase times itself from zero. Without this reset, decay and sustain would see
            // the counter already past FADETIME and end on their first update.
            entity.resetCounter();
        }

        /// <summary>
        /// 状態を更新します。この実装が状態の根幹に当たります。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="gameTime">フレーム時間。</param>
        /// <seealso cref="IState{object, Type}.update"/>
        /// <seealso cref="CState{CEntity, Type}.update"/>
        /// <seealso cref="GameTime"/>
        /// <remarks>
        /// 状態遷移をしない限り、この関数は一定間隔ごとに実行され続けます。
        /// </remarks>
        public override void update(CEntity entity, CStageBase privateMembers, GameTime gameTime)
        {
            // Each phase lasts until the entity counter reaches FADETIME (180). Attack, decay and
            // sustain therefore take 540 counter steps in all.
            if (entity.counter < FADETIME) return;
            // The state is compared by reference against the three shared instances, so only these
            // exact objects take part in the chain.
            IState cs = entity.currentState;
            if (cs == attack)
            {
                entity.nextState = decay;
                return;
            }
            if (cs == decay)
            {
                entity.nextState = sustain;
                return;
            }
            // Any state other than attack or decay, which means sustain, ends the chain by
            // switching to empty.
            entity.nextState = empty;
        }

        /// <summary>
        /// 描画状態ならば、描画を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="gameTime">フレーム時間。</param>
        /// <seealso cref="IState{object, object}.draw"/>
        /// <seealso cref="CState{CEntity, Type}.draw"/>
        /// <seealso cref="GameTime"/>
        public override void draw(CEntity entity, CStageBase privateMembers, GameTime gameTime)
        {
            // The same amount drives both the alpha lerp and the x lerp.
            float amount = CInterpolate.amountOutQuadClamp(entity.counter, FADETIME);
            Color c = new Color(Color.White,
                MathHelper.Lerp(alphaStart, alphaEnd, amount));
            // xStart equals xEnd in all three instances, so the logo never moves horizontally.
            // Only alpha changes: 0→1 in attack, held at 1 in decay, 1→0 in sustain.
            Vector2 v = new Vector2(
                MathHelper.Lerp(xStart, xEnd, amount),
                128);
            // The source rectangle comes from the running stage and is scaled by 0.625. For
            // example, CStage2's 542x108 region is drawn at about 339x67.5.
            sprite.add(stageLogo, v,
                EAlign.middle, EAlign.LeftTop, privateMembers.stageLogoRect,
                c, 0, new Vector2(0.625f),
                SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
        }

        /// <summary>
        /// 次の <see cref="IState{T1, T2}"/> が実行準備状態になる直前に呼ばれます。
        /// 状態の終了処理を行います。
        /// </summary>
        /// <param name="entity">この状態を操作する <see cref="CEntity"/>。</param>
        /// <param name="privateMembers">プライベートメンバ。</param>
        /// <param name="nextState">
        /// 実行準備状態になろうとしている <see cref="IState"/>。</param>
        /// <seealso cref="IState{object, Type}.teardown"/>
        /// <seealso cref="CState{CEntity, Type}.teardown"/>
        public override void teardown(CEntity entity, CStageBase privateMembers, IState nextState)
        {
        }
    }
}
