/*
 * Rotating ring barrage. The boss keeps a direction vector in values[3] and values[4], starting at
 * Vector2.UnitY. Inside an active window of each 180-count cycle, it turns that direction by 0.05
 * rad once every six counts and fires a ring of shots along it. Button 3's pressZ flag on the
 * input adapter picks the turn direction, and values[0] picks which of the six counts fires.
 * Because the state is a shared singleton, the per-enemy direction lives in the enemy's values
 * array and not in fields.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.input;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit
{
    /// <summary>全方位弾幕3 ※EXに由来があります。</summary>
    internal sealed class RotatingAimShot : CState<CVariableOwner, object>
    {
        /// <summary>回転速度。</summary>
        private const float ROTATE = 0.05f;
        /// <summary>正方向の回転。</summary>
        private readonly Quaternion rotatePositive = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, ROTATE);
        /// <summary>負方向の回転。</summary>
        private readonly Quaternion rotateNegative = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -ROTATE);
        /// <summary>ボタン入力情報。</summary>
        private readonly IList<SInputInfo> inputData = ((CInputEmptyAdapter)CInput.instance.collection).buttonList;
        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new RotatingAimShot();
        /// <summary>このクラスのコンストラクタ。</summary>
        private RotatingAimShot() { }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Resetting the counter lines up the 180-count cycle and the six-count firing slot
            // with the moment this state is entered.
            entity.resetCounter();
            CEnemy chr = (CEnemy)entity.owner;
            Vector2 dir = Vector2.UnitY;
            // The direction is written into the enemy's values because the singleton has no
            // per-enemy fields. update reads and rewrites this pair on every shot.
            chr.values[3] = dir.X;
            chr.values[4] = dir.Y;
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy chr = (CEnemy)entity.owner;
            int count = entity.counter;
            // values[0] is truncated to an int. If it is negative, type % 6 is negative in C#,
            // never equals check, and no ring is fired.
            int type = (int)chr.values[0];
            int check = count % 6;
            // The active window starts at 6 × (9 − difficulty) counts into each 180-count cycle.
            // With difficulty 0 it runs from 54 to 179, and with difficulty 3 from 36 to 179, so a
            // higher difficulty means a longer window.
            if (count % 180 >= 6 * (9 - (int)CVolatileData.difficulty))
            {
                // Within the window, only one count in six fires. With type 2 that is counts 56,
                // 62, 68 and so on at difficulty 0.
                if (check == type % 6)
                {
                    // en() picks 3 for the ring argument. Otherwise 5 is used.
                    int line = CVolatileData.difficulty.en() ? 3 : 5;
                    Vector2 dir = new Vector2(chr.values[3], chr.values[4]);
                    // Each shot turns the stored direction 0.05 rad before firing, so a full turn
                    // takes about 126 shots.
                    dir = Vector2.Transform(dir, inputData[3].pressZ ? rotatePositive : rotateNegative);
                    chr.values[3] = dir.X;
                    chr.values[4] = dir.Y;
                    // The ring is fired along the freshly turned direction at speed 3.
                    CPatternShot._roundShot01(chr.position, dir * 3.0f, line, 5, CStateStatic.blackEllipseRotate);
                }
                // The sound plays on counts divisible by six within the window, whether or not
                // this enemy's type slot fired.
                if ((count % 6) == 0) { CGame.se.play(EAudioIndex.tan01.getAsset()); }
            }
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
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
    }
}
