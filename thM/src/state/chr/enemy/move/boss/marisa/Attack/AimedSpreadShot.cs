/*
 * Star barrage aimed at the player, run as a repeating attack. Each volley is 20 delayed shots
 * sharing one velocity toward the player, with angles spread evenly around the full circle.
 * Volleys fire on a difficulty-dependent interval until the counter reaches 30, and then update
 * sets CAIList.reserved as the next state. teardown sets this state as the next state again, with
 * a delay taken from a five-entry table, and advances the enemy's patternCount. That count picks
 * the shot type and colour row for the following run.
 */
using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
    /// <summary>星型弾幕。</summary>
    internal sealed class AimedSpreadShot : CState<CVariableOwner, object>
    {
        /// <summary>繰り返す回数。</summary>
        private const int LIMIT = 30;
        /// <summary>弾の見た目。</summary>
        private readonly IState[,] shotGraphics = new IState[,]
        {
            { CStateStatic.magentaStar, CStateStatic.orangeStar },
            { CStateStatic.limeStar, CStateStatic.indigoStar },
        };
        /// <summary>弾種。</summary>
        private readonly IState[] shotType = new IState[]
        {
            CStateShotCurve.A, CStateShotCurve.B,
            CStateShotCurve.A, CStateShotCurve.B,
            CStateShotDefault.enemy
        };
        /// <summary>繰り返しごとの間隔。</summary>
        private readonly int[] interval = { 10, 40, 10, 10, 40 };

        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new AimedSpreadShot();
        /// <summary>このクラスのコンストラクタ。</summary>
        private AimedSpreadShot() { }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy chr = (CEnemy)entity.owner;
            CEntity entityBase = entity;
            // Restarting the counter makes the volley timing and the limit of 30 count from
            // entering this state.
            entityBase.resetCounter();
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int count = entity.counter;
            CEnemy chr = (CEnemy)entity.owner;
            // The table is indexed by difficulty cast to int, so the difficulty must be 0 to 3.
            // With the counter stepping by one, an interval of 10 fires at counts 0, 10, 20 and
            // 30, and an interval of 5 fires seven volleys.
            int[] SHOT_INTERVAL = new int[] { 10, 5, 8, 5 };
            if (count % SHOT_INTERVAL[(int)CVolatileData.difficulty] == 0)
            {
                Vector2 V = CPlayer.instance.position - chr.position;
                // If the player is exactly on the boss, the zero vector cannot be normalized. No
                // shots fire then, but the sound below still plays.
                if (V.LengthSquared() > 0)
                {
                    V.Normalize();
                    V *= 3.0f;
                    // Twenty shots are made with i going from 19 down to 0.
                    int i = 20;
                    while (--i >= 0)
                    {
                        // patternCount % 5 picks the shot type, and patternCount & 1 picks the
                        // colour row. i & 1 alternates the two colours of that row around the
                        // ring.
                        CShot shot = CShotManager.enemy.createDelayShot(shotType[chr.patternCount % shotType.Length], shotGraphics[chr.patternCount & 1, i & 1], chr.position);
                        shot.vector2Angle = shot.convertToAngleNOOP;
                        shot.velocity = V;
                        // The angle is i/20 of a full turn, so the shots are 18° (π/10) apart.
                        shot.angle = CInterpolate.lerpClampLinear(0.0f, (float)Math.PI * 2.0f, i, 20.0f);
                    }
                }
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
            // The limit check comes after the volley, so a volley due exactly at count 30 is still
            // fired.
            if (count >= LIMIT) { entity.nextState = CAIList.reserved; }
        }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // patternCount is read here, before this state is entered again.
            CEnemy chr = (CEnemy)entity.owner;
            entity.nextState = this;
            // The delay uses the old patternCount, and the count is then increased. With
            // patternCount 0 the delay is 10 and the next run uses curve B with row 1. At
            // patternCount 4 the default shot and a delay of 40 are used, and at 5 the cycle
            // returns to curve A but with row 1, since 5 is odd.
            entity.delayChangeState = interval[chr.patternCount++ % interval.Length];
        }
    }
}
