using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.DecelerateShot {
	/// <summary>
	///     オコラル。
	///     <para>定位置へ減速移動し、難易度に応じて弾幕ステートを予約します。</para>
	/// </summary>
	internal sealed class OcoralSlowdownState : CState<CVariableOwner, object> {
		/// <summary>
		///     <see cref="OcoralSlowdownState"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new OcoralSlowdownState();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private OcoralSlowdownState() {}

		/// <summary>
		///     ステートを実行開始します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		public override void setup(CVariableOwner entity,
			object privateMembers) {
			entity.resetCounter();
			CEnemy boss = (CEnemy)entity.owner;
			// The boss reaches the default home position over 60 frames, which matches the
			// counter-60 branch in update.
			boss.moveSlowdown(CEnemy.defaultHomePosition, 60);
			// linkDamageDecay is set to 1 while this state runs.
			boss.linkDamageDecay = 1f;
		}

		/// <summary>
		///     ステートの実行内容を更新します。このメソッドは通常、毎フレーム実行します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="gameTime">サイクルタイム情報。</param>
		public override void update(CVariableOwner entity, object privateMembers,
			GameTime gameTime) {
			CEnemy boss = (CEnemy)entity.owner;
			switch (entity.counter) {
				case 60:
					boss.animationSprite.gotoAndPlay(
						CPD.animationsprite.EAction.throw1S);
					// When en holds for the current difficulty, this entity itself switches to
					// GreenReverse. Otherwise the OrangeCard spawn goes to aiList[1], and this
					// state runs on to frame 120.
					if (EDifficultyExtension.en(CVolatileData.difficulty)) {
						entity.nextState = OcoralShotSpawnState.GreenReverse;
					}
					else {
						boss.aiList[1].nextState = OcoralShotSpawnState.OrangeCard;
					}
					break;
				case 120:
					// At frame 120 the second sub-AI starts its GreenReverse spawn.
					boss.aiList[2].nextState = OcoralShotSpawnState.GreenReverse;
					break;
			}
		}

		/// <summary>
		///     ステートの描画内容を更新します。このメソッドは、 <see cref="update"/>
		///     メソッドの処理が完了したときにのみ呼び出されます。 スキップされた場合は、実行されません。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="gameTime">サイクルタイム情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers,
			GameTime gameTime) {}

		/// <summary>
		///     ステートを破棄します。遷移先のステートが無い場合は、稼働中の本クラスを強制破棄します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="nextState">
		///     遷移先のステートのインスタンス。遷移先ステートが無い(エンティティを破棄する)場合は、
		///     <see langword="null"/>を指定してください。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers,
			IState nextState) {
			// Both sub-AIs are set back to reserved, so spawns queued here do not outlive this
			// state.
			CEnemy boss = (CEnemy)entity.owner;
			boss.aiList[1].nextState = CAIList.reserved;
			boss.aiList[2].nextState = CAIList.reserved;
		}
	}
}
