/*
 * Shot states for a tree pattern. On every fourth frame, every CStateTrunk shot leaves behind a
 * stationary shot running the 180-frame timer state, drawn with this instance's graphics, and
 * plays a sound. It then runs its per-instance action and hands movement, drawing and teardown to
 * CStateShotDefault.enemy. straight has no extra action. curve can spawn up to two branch shots.
 * branch sets its angle during its first frames. patternCount means different things: a curve shot
 * counts its branches, while a branch shot stores a signed frame count.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using Action = System.Action<brarozo.thM.entity.game.flyweight.chr.CShot>;

namespace brarozo.thM.state.chr.shot.mei
{
    /// <summary>
    /// 背景で羽ばたいている天城の気の幹を制御する状態です。
    /// </summary>
    internal sealed class CStateTrunk : CState<CShot, object>
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        /// <param name="graphics">描画に使う状態。</param>
        /// <param name="action">毎フレーム行う動作。</param>
        private CStateTrunk(IState graphics, Action action)
        {
            // graphics is the look of the trail shots left behind, not of this shot itself.
            this.graphics = graphics;
            this.action = action;
        }

        #endregion

        #region 定数

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>使用する実装。</summary>
        private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;
        /// <summary>
        /// 描画に使う <see cref="brarozo.nineball.state.anime.CAnimeTexture" /> インスタンス。
        /// </summary>
        private readonly IState graphics;
        /// <summary>
        /// 動作に使う <see cref="System.Action" /> デリゲート (状態固有のため)。
        /// </summary>
        private readonly Action action;

        #endregion

        #region メソッド

        /// <summary>
        /// 分岐弾を出すかどうか計算し、出すなら出します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        private static void createBranch(CShot entity)
        {
            // Reads the trunk's position and the shared random generator used by the branch check.
            Vector2 basePos = entity.position;
            System.Random rand = CStaticRandom.random;
            // Branching is allowed only after frame 30 and while Y is below 360. rand.Next(100) <=
            // 3 accepts 4 of 100 values, a 4% chance per frame.
            if(entity.counter >= 30 && basePos.Y < 360f && rand.Next(100) <= 3)
            {
                // patternCount keeps counting on later hits, but only the first two create
                // branches.
                if(++entity.patternCount <= 2)
                {
                    CGizmoManager.instance.create(chr.gizmo.CStateExplode.enep, basePos);
                    // The first branch gets π + π/2 and the second 2π + π/2, so the two branches
                    // leave at right angles to the trunk's velocity, on opposite sides.
                    float rotation = MathHelper.Pi * entity.patternCount;
                    rotation += MathHelper.Pi / 2;
                    Quaternion q = Quaternion.CreateFromAxisAngle(
                        Vector3.UnitZ, rotation);
                    CShot child = CShotManager.enemy.createDelayShot(
                        branch, CAIList.reserved, basePos);
                    // forceMainThread also makes CStateFlyweightWithThreading skip this shot in
                    // its worker callbacks and update it in its main-thread pass.
                    child.forceMainThread = true;    // 子供は必ず直列に処理。
                    child.commitNextState(false);
                    child.vector2Angle = child.convertToAngleNOOP;
                    child.velocity = Vector2.Transform(entity.velocity, q);
                    // rand.Next(2, 5) gives 2, 3 or 4, so the magnitude is 20, 30 or 40 frames.
                    // The first branch gets a positive value and the second a negative one.
                    child.patternCount = rand.Next(2, 5) * 10 * (
                        entity.patternCount == 1 ? 1 : -1);
                }
            }
        }

        /// <summary>
        /// 枝を折り曲げます。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        private static void curveBranch(CShot entity)
        {
            // Runs only for the first |patternCount| frames. For patternCount 30 it sets angle to
            // π/60 on each of those frames, and for -30 to -π/60.
            if(entity.counter < System.Math.Abs(entity.patternCount))
            {
                entity.angle = MathHelper.PiOver2 / entity.patternCount;
            }
        }

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // The counter reset makes the 30-frame branch delay and the 4-frame trail rhythm count
            // from setup.
            entity.resetCounter();
            entity.hitArea = -1f;
            // The reset starts a curve shot's branch count at zero.
            entity.patternCount = 0;
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
		/// 自弾の動作を更新します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        /// <remarks>
        /// フレーム飛ばしが有効になった場合もこちらだけ毎フレーム処理します。
        /// </remarks>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            Vector2 pos = entity.position;
            // A trail shot every 4 frames, with zero velocity, so the trail stays where it was
            // dropped.
            if(entity.counter % 4 == 0)
            {
                CShot child = CShotManager.enemy.createDelayShot(CStateShotTimer.Timer180, graphics, pos);
                child.vector2Angle = child.convertToAngleNOOP;
                child.velocity = Vector2.Zero;
                CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.kira00));
            }
            // The action runs before the default update, so branching and bending use this frame's
            // position and velocity before the default state moves the shot.
            action(entity);
            adaptee.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 描画命令を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 自テクスチャの次に遷移するテクスチャの動作情報を決定します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 直進タイプのこの状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CShot, object> straight =
            new CStateTrunk(CStateStatic.coralBall, (CShot s) => { });

        /// <summary>
        /// 枝分かれタイプのこの状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CShot, object> curve =
            new CStateTrunk(CStateStatic.coralBall, createBranch);

        /// <summary>
        /// <see cref="curve" />から派生した弾の動作時に使われる状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CShot, object> branch =
            new CStateTrunk(CStateStatic.limeBall, curveBranch);

        #endregion
    }
}
