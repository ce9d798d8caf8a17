/*
 * Enemy character built on CCharacter. It owns a movement AI and a second child entity, plays a
 * hit sound chosen by remaining life, and forwards a fraction of each hit to its parent. The
 * constructor and resetParameters set the layer, the thread flag, and the auto-move and damage
 * defaults. damage adds each hit to accumulatedDamage, and linkDamage drains that total into
 * parent.damage. moveRandom picks a random offset and turns it horizontally toward the player
 * unless that would pass the field edge less marginX, then hands the target to moveSlowdown, which
 * starts the Hermite move state on aiMove.
 */
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.ai;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.entity.game.flyweight.chr
{
    internal class CEnemy : CCharacter
    {
        /// <summary>
        /// 親にリンクさせるダメージ倍率の既定値です。
        /// </summary>
        private const float DEFAULT_DAMAGE_LINK = 0.10f;

        public readonly CMoveAI aiMove;

        public readonly CEntity aiSeal;

        /// <summary>
        /// 左右端の位置マージンです。
        /// </summary>
        public float marginX;

        public Vector2 firstPosition;

        public readonly static Vector2 defaultHomePosition;

        static CEnemy()
        {
            // Shared home point: horizontally centred in the frame, and 120 units below the top of
            // the field area.
            Vector2 vctDst =
                CFrame.instance.centerV2;
            vctDst.Y = CFrame.instance.fieldArea.Top + 120;
            defaultHomePosition = vctDst;
        }

        public CEnemy()
        {
            animationSprite.layer = brarozo.thM.data.ELayer.enemy.getLayer();
            aiMove = new CMoveAI(this);
            // Second child entity with no owner-side state of its own; it is disposed together
            // with the enemy in Dispose.
            aiSeal = new CEntity(null, this);
            forceMainThread = true;
        }

        /// <summary>
        /// 親にダメージを与えるまでの蓄積ダメージです。
        /// </summary>
        public float accumulatedDamage;

        /// <summary>
        /// true のとき、親までリンクダメージします。
        /// </summary>
        public bool overAndKill;

        /// <summary>
        /// 親にリンクさせるダメージです。
        /// </summary>
        public float linkDamageDecay = DEFAULT_DAMAGE_LINK;

        /// <summary>
        /// 破棄します。
        /// </summary>
        public override void Dispose()
        {
            aiSeal.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// パラメータをリセットします。
        /// </summary>
        public override void resetParameters()
        {
            // The base reset runs first, so every value assigned below overrides what the base
            // sets, including forceMainThread and decay.
            base.resetParameters();
            hitAreaB = 0f;
            accumulatedDamage = 0f;
            linkDamageDecay = DEFAULT_DAMAGE_LINK;
            overAndKill = true;
            decay = 10f;
            marginX = 0f;
            forceMainThread = true;
            autoMoveInterval = 150;
            autoMoveTAT = 50;
            autoMoveMin = new Vector2(40f, 0f);
            autoMoveMax = new Vector2(60f, 20f);
            isTolerantBomb = false;
        }

        public virtual float hitAreaB { get; set; }

        /// <summary>
        /// 指定された値で体力を消費します。
        /// </summary>
        /// <param name="value">消費量</param>
        /// <returns>0、もしくは敵がいなくなった場合1</returns>
        public override int damage(float value)
        {
            CGauge gauge = CGauge.instance;
            // The boss is the character the shared gauge is tracking; for it, the gauge's per-unit
            // life and max are used instead of this object's own.
            bool isBoss = this == gauge.character;
            int nowLife = isBoss
                ? gauge.unitLife
                : life;
            int maxLife = isBoss
                ? gauge.unitMaxLife
                : this.maxLife;
            // Life is read before base.damage applies the hit. The second sound plays at or below
            // one fifth of max: with max 100, life 20 gives 100 <= 100 and plays damage01, while
            // life 21 plays damage00.
            CGame.se.play((nowLife * 5 <= maxLife
                ? EAudioIndex.damage01
                : EAudioIndex.damage00)
                    .getAsset());
            int ret = base.damage(value);
            // Every hit is passed on to the parent straight away, so when linkDamage runs here
            // accumulatedDamage holds only the current hit.
            accumulatedDamage += value;
            linkDamage();
            return ret;
        }

        /// <summary>
        /// 親にダメージを与えます。
        /// </summary>
        public void linkDamage()
        {
            // Only positive totals are forwarded, and the total is cleared even when there is no
            // parent. With the default decay of 0.10, a hit of 30 passes 3 to the parent; if the
            // parent is a CEnemy, its own damage override forwards a tenth of that again.
            if (accumulatedDamage > 0f)
            {
                if (parent != null)
                {
                    parent.damage(accumulatedDamage * linkDamageDecay);
                }
                accumulatedDamage = 0f;
            }
        }

        /// <summary>
        /// 指定された目標位置まで徐々に移動します。
        /// </summary>
        /// <param name="dst">目標座標</param>
        /// <param name="tat">目標位置までの移動にかかるフレーム数</param>
        public void moveSlowdown(Vector2 dst, int tat)
        {
            // Hermite move with a start tangent of twice the displacement and a zero end tangent.
            // On a Hermite curve this gives a fast start that eases to a stop at dst after tat
            // frames.
            aiMove.tangent1 = (dst - position) * 2f;
            aiMove.tangent2 = Vector2.Zero;
            aiMove.start(CStateMoveHermite.instance, dst, tat);
        }

        /// <summary>
        /// 自動移動の間隔フレーム数です。
        /// </summary>
        public int autoMoveInterval;

        /// <summary>
        /// 移動にかかるフレーム数です。
        /// </summary>
        public int autoMoveTAT;

        /// <summary>
        /// 自動移動の最小レンジです。
        /// </summary>
        public Vector2 autoMoveMin;

        /// <summary>
        /// 自動移動の最大レンジです。
        /// </summary>
        public Vector2 autoMoveMax;

        /// <summary>
        /// 指定された範囲内のランダムな位置まで徐々に移動します。
        /// </summary>
        /// <param name="min">目標座標レンジ（最小）</param>
        /// <param name="max">目標座標レンジ（最大）</param>
        /// <param name="tat">目標位置までの移動にかかるフレーム数</param>
        public void moveRandom(Vector2 min, Vector2 max, int tat)
        {
            var rnd = CStaticRandom.random;
            // Each axis is picked on its own between min and max. Both offsets are then treated as
            // magnitudes, and their signs are chosen below.
            Vector2 vctDst = new Vector2(
                MathHelper.Lerp(min.X, max.X, rnd.nextFloat()),
                MathHelper.Lerp(min.Y, max.Y, rnd.nextFloat()));
            var field = CFrame.instance.fieldArea;
            // プレイヤーとの位置関係とフィールド端から左右の移動方向を決めます
            if (position.X > CPlayer.instance.position.X)
            {
                if (position.X - vctDst.X >= field.Left + marginX)
                {
                    vctDst.X = -vctDst.X;
                }
            }
            else if (position.X + vctDst.X >= field.Right - marginX)
            {
                vctDst.X = -vctDst.X;
            }
            // ホーム位置より下にいる場合は上へ移動させます
            if (position.Y > homePosition.Y)
            {
                vctDst.Y = -vctDst.Y;
            }
            moveSlowdown(position + vctDst, tat);
        }

        public bool isTolerantBomb;
    }
}
