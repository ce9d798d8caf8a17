/*
 * Runs the countdown of the Continue? screen. Setup restarts the counter, and update moves on to
 * CAIFadeOut once 360 frames have passed or pressZ is true on the second entry of the input button
 * list. That list is fetched once, when the shared instance is created, by casting the input
 * collection to CInputEmptyAdapter.
 */
using System.Collections.Generic;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.entity.input;
using brarozo.nineball.state;
using brarozo.thM.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.scene.tobecontinued
{
    /// <summary>
    /// 「Continue?」画面による人工知能クラスです。
    /// </summary>
    internal sealed class CAIDecay
        : CState<CEntity, CSceneToBeContinued>
    {
        /// <summary>
        /// 有効期限を取得します。
        /// </summary>
        private const int EXPIRES = 360;

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEntity, CSceneToBeContinued> instance = new CAIDecay();

        /// <summary>
        /// 入力情報コレクションを取得します。
        /// </summary>
        private readonly IList<SInputInfo> inputData =
            ((CInputEmptyAdapter)CInput.instance.collection).buttonList;

        /// <summary>
        /// <see cref="brarozo.thM.state.scene.tobecontinued.CAIDecay" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CAIDecay()
        {
        }

        //overridable
        public override void setup(CEntity entity, CSceneToBeContinued privateMembers)
        {
            entity.resetCounter();
        }

        //overridable
        public override void update(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
        {
            // Entry 1 is read again on every frame, so the latest input state is what gets tested.
            SInputInfo data = inputData[1];
            // Either condition alone ends the wait. At counter 360 the screen fades out even with
            // no input.
            if (entity.counter >= EXPIRES || data.pressZ)
            {
                entity.nextState = CAIFadeOut.instance;
            }
        }

        //overridable
        public override void draw(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
        {
        }

        //overridable
        public override void teardown(CEntity entity, CSceneToBeContinued privateMembers, IState nextState)
        {
        }
    }
}
