/*
 * Shows the title menu's configuration root, a list of four entries (Gameplay, Audio, Input,
 * Reset), each pairing a caption and description with the state it leads to. The private
 * constructor fixes the entries once, for the single shared instance. On entry the title scene is
 * dimmed before the base setup runs. Each frame the base default handling gets the main menu
 * state, then the base update runs. On exit the base teardown runs and then a full garbage
 * collection is forced.
 */
using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.entity;
using brarozo.thM.state.menu.core;
using brarozo.thM.state.menu.title.element;
using brarozo.thM.state.scene.title;

namespace brarozo.thM.state.menu.title.configure
{
    /// <summary>
    /// 「設定変更？」のルートステートです。
    /// </summary>
    internal sealed class CAIConfigureRoot : CAIStateBase
    {
        /// <summary>
        /// このステートのインスタンスを取得します。
        /// </summary>
        public static readonly IState
            <CEntity, object> instance = new CAIConfigureRoot();

        /// <summary>
        /// 項目を設定します。
        /// </summary>
        private CAIConfigureRoot() : base(new SData[] {
            new SData { caption = "Gameplay", description = "Lives, bombs and continues.", next = CAIGameplay.instance },
            new SData { caption = "Audio", description = "Audio and volumes.", next = CAIAudio.instance },
            new SData { caption = "Input", description = "Key repeat, devices and buttons.", next = CAIInput.instance },
            new SData { caption = "Reset", description = "Reset the settings.", next = CAIResetRoot.instance } }) { }

        /// <summary>
        /// このステートに所属する何かを初期化します。
        /// </summary>
        /// <param name="entity">エンティティ</param>
        /// <param name="privateMembers">ステートが保持するメンバー</param>
        public override void setup(CEntity entity, object privateMembers)
        {
            // Writes a static brightness shared by the title scene; it stays at 0.25 after this
            // state is left unless another state sets it again.
            CSceneTitle.bright = 0.25f;
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// メイン。
        /// </summary>
        /// <param name="entity">エンティティ</param>
        /// <param name="privateMembers">ステートが保持するメンバー</param>
        /// <param name="gameTime">更新タイミング</param>
        public override void update
            (CEntity entity, object privateMembers, GameTime gameTime)
        {
            defaultUpdate(entity, CAIStateMain.instance);
            base.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// このステートに所属する何かを片付けます。
        /// </summary>
        /// <param name="entity">エンティティ</param>
        /// <param name="privateMembers">ステートが保持するメンバー</param>
        /// <param name="nextState">次に設定されるステート</param>
        public override void teardown
            (CEntity entity, object privateMembers, IState nextState)
        {
            base.teardown(entity, privateMembers, nextState);
            // Runs only after the base teardown has finished, and forces a blocking full
            // collection each time this state is left.
            GC.Collect();
        }
    }
}
