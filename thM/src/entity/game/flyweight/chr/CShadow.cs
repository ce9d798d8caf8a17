/*
 * Enemy shadow whose octagram seal display follows its state. The sign of the hit radius and the
 * variable flag pick one of four colours for a slow seal state and a fast seal state. Setting
 * invincibility switches the seal AI between those two states, hides or shows the sprite, and
 * spawns a hide or appear effect. The hitAreaB and variable setters compute the same colour
 * mapping, so both seal states stay in step whichever is set last.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data;
using brarozo.nineball.state;

namespace brarozo.thM.entity.game.flyweight.chr
{
    /// <summary>
    /// STG1中ボス/STG4 Act2中ボスのシャドウ
    /// </summary>
    internal sealed class CShadow : CEnemy
    {
        /// <summary>
        /// 赤い印が動いている状態の八卦陣の<see cref="IState"/>です。
        /// </summary>
        public IState stateSealSlow;

        /// <summary>
        /// 赤い印が飛んでる状態の八卦陣の<see cref="IState"/>です。
        /// </summary>
        public IState stateSealFast;

        /// <summary>
        /// 出現させた時に通常色の判定にするかの設定を保存するプロパティです。
        /// </summary>
        private bool m_variable = false;

        /// <summary>
        /// 無敵状態の場合はこれを<see cref="true"/>に設定してください。
        /// </summary>
        public override bool invincible
        {
            get { return base.invincible; }
            set
            {
                // Seal, sprite and effect changes apply only when a seal AI exists; the base flag
                // is stored either way.
                if (aiSeal != null)
                {
                    aiSeal.nextState =
                        value ? stateSealSlow : stateSealFast;
                    // Zero scale hides the sprite while invincible; 0.625 gives it its visible
                    // size.
                    animationSprite.scale =
                        value ? Vector2.Zero : new Vector2(0.625f);
                    // This is compared before base.invincible is updated, so the effect spawns
                    // only on a real change and not when the same value is set again.
                    if (invincible != value)
                    {
                        CGizmoManager.instance.create(
                            value ? thM.state.chr.gizmo.CStateExplode.hidden
                                    : thM.state.chr.gizmo.CStateExplode.appear,
                            position);
                    }
                }
                base.invincible = value;
            }
        }

        /// <summary>
        /// 当たり判定半径です。
        /// </summary>
        public override float hitAreaB
        {
            get { return base.hitAreaB; }
            set
            {
                base.hitAreaB = value;
                // A non-negative radius gives red (yellow when variable) and a negative one gives
                // blue (green when variable); for example, -4 with variable true gives octGreen
                // and octTransparentGreen.
                this.stateSealSlow = 0.0f <= value
                    ? variable
                        ? thM.state.chr.enemy.anime.CStateSeal.octYellow
                        : thM.state.chr.enemy.anime.CStateSeal.octRed
                    : variable
                        ? thM.state.chr.enemy.anime.CStateSeal.octGreen
                        : thM.state.chr.enemy.anime.CStateSeal.octBlue;
                this.stateSealFast = 0.0f <= value
                    ? variable
                        ? thM.state.chr.enemy.anime.CStateSeal.octTransparentYellow
                        : thM.state.chr.enemy.anime.CStateSeal.octTransparentRed
                    : variable
                        ? thM.state.chr.enemy.anime.CStateSeal.octTransparentGreen
                        : thM.state.chr.enemy.anime.CStateSeal.octTransparentBlue;
            }
        }

        /// <summary>
        /// 出現させた時に通常色の判定にするか否かの設定です。
        /// </summary>
        public bool variable
        {
            get { return m_variable; }
            set
            {
                // This uses the same sign rule as hitAreaB, so zero counts as non-negative and
                // both setters give the same colour for the same radius and flag.
                bool green = hitAreaB < 0.0f;
                m_variable = value;
                stateSealSlow = value
                    ? green
                        ? thM.state.chr.enemy.anime.CStateSeal.octGreen
                        : thM.state.chr.enemy.anime.CStateSeal.octYellow
                    : green
                        ? thM.state.chr.enemy.anime.CStateSeal.octBlue
                        : thM.state.chr.enemy.anime.CStateSeal.octRed;
                stateSealFast = value
                    ? green
                        ? thM.state.chr.enemy.anime.CStateSeal.octTransparentGreen
                        : thM.state.chr.enemy.anime.CStateSeal.octTransparentYellow
                    : green
                        ? thM.state.chr.enemy.anime.CStateSeal.octTransparentBlue
                        : thM.state.chr.enemy.anime.CStateSeal.octTransparentRed;
            }
        }

        /// <summary>
        /// パラメータを初期状態にリセットして、再利用できるようにします。
        /// </summary>
        public override void resetParameters()
        {
            base.resetParameters();
            stateSealSlow = null;
            stateSealFast = null;
            // This runs after the base reset and the nulls, so the seal states are rebuilt from
            // the reset hit radius as the red or blue pair.
            variable = false;
        }
    }
}
