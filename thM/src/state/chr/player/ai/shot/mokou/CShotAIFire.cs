/*
 * Fires the Mokou player's normal shot. Every fifth frame it launches a set of upward bullets
 * whose start points come from a 48-pixel offset vector rotated about a tilted axis, using only
 * its X and Y. The vector turns 15° between volleys, and the player's power level sets how many
 * bullets are spaced evenly around the turn. The start offset lives in the gap field of this
 * shared singleton, so every entity on this state shares it, and reset gives it its start value.
 * After the volley at frame 30, the entity disposes itself.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.effect;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.mokou
{
    /// <summary>
    /// 藤原妹紅自機の通常ショットによる人工知能クラスです。
    /// </summary>
    internal sealed class CShotAIFire
        : CShotAIBasic
    {
        /// <summary>
        /// 効果音のアセット名を取得します。
        /// </summary>
        private static readonly string seAssetName = EAudioIndex.shot01.getAsset();

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEntity, object> instance = new CShotAIFire();

        /// <summary>
        /// 発射口リストを取得します。
        /// </summary>
        private readonly int[] gunportList;

        /// <summary>
        /// 射出角の始点を取得します。
        /// </summary>
        private readonly Quaternion rotate;

        /// <summary>
        /// 基準回転を取得します。
        /// </summary>
        private readonly Quaternion[] rotateWay;

        /// <summary>
        /// 現在の開始位置を取得します。
        /// </summary>
        private Vector3 gap;

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.player.ai.shot.mokou.CShotAIFire" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CShotAIFire()
        {
            Vector3 axis = Vector3.UnitZ;
            Quaternion tilt = Quaternion.CreateFromAxisAngle(Vector3.UnitX, -1.0995574f); // rad(-63)
            // Rotations about this tilted axis move the gap vector in and out of the screen plane.
            // Only X and Y are used on screen, so the offsets follow a projection of that
            // rotation.
            axis = Vector3.Transform(axis, tilt);

            rotate = Quaternion.CreateFromAxisAngle(axis, (float)(Math.PI / 12.0f)); // rad(15)

            // The index is the power level and the value is the number of bullets per volley. The
            // power level must stay within 0 to 5.
            gunportList = new int[]
			{
				0,
				1,
				1,
				2,
				2,
				3
			};
            rotateWay = new Quaternion[gunportList.Length];

            for (int i = rotateWay.Length; --i >= 0;)
            {
                // The step between bullets is a full turn divided by the bullet count: 2 bullets
                // give 180° and 3 give 120°. Max keeps a count of 0 from dividing by zero.
                rotateWay[i] = Quaternion.CreateFromAxisAngle(axis, MathHelper.TwoPi / MathHelper.Max(gunportList[i], 1.0f));
            }
        }

        //overridable
        public override void update(CEntity entity, object privateMembers, GameTime gameTime)
        {
            base.update(entity, privateMembers, gameTime);
            int frame = entity.counter;
            if (frame % 5 == 0)
            {
                int power = CPlayer.instance.powerLevel;
                // At power 0 the count is 0, so the loop below fires nothing, though the sound
                // still plays.
                int gunport = gunportList[power];
                Vector2 pos = CPlayer.instance.position + new Vector2(0, -24.0f);
                Vector3 oldGap = gap;
                // gap advances 15° per volley, while oldGap keeps the pre-turn value as the first
                // bullet's start.
                gap = Vector3.Transform(gap, rotate);
                Quaternion r = rotateWay[power];

                for (int i = gunport; --i >= 0;)
                {
                    CShot shot = CShotManager.player.create(CAIShot.instance, CStateStatic.playerTest, pos + new Vector2(oldGap.X, oldGap.Y));
                    shot.vector2Angle = shot.convertToAngleFromVelocity;
                    shot.velocity = new Vector2(0, -20.0f);
                    // Each bullet after the first starts one rotation step further round from the
                    // previous one.
                    oldGap = Vector3.Transform(oldGap, r);
                }
                CGame.se.play(seAssetName);
                // If the counter starts at 0, frames 0, 5, …, 30 give seven volleys before
                // disposal.
                if (frame >= 30)
                {
                    entity.Dispose();
                }
            }
            // On multiples of 15, this plays the sound a second time in the same frame.
            if (frame % 15 == 0)
            {
                CGame.se.play(seAssetName);
            }
        }

        public void reset()
        {
            // Sets the start offset to 48 along Y. Until this runs, gap holds whatever the last
            // sequence left, or the zero vector. A zero vector puts every bullet at the point 24
            // pixels above the player.
            gap = new Vector3(0f, 48f, 0f);
        }
    }
}
