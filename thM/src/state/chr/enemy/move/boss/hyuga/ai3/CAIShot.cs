namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai3 {
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.shot;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI: 標準の敵弾として動く。
	/// </summary>
	internal sealed class CAIShot : CState<CShot, object> {
		/// <summary>
		/// AI本体
		/// </summary>
		public static readonly IState<CShot, object> instance = new CAIShot();

		/// <summary>
		/// 実際に動く方のAI。
		/// </summary>
		private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>
		/// 初期化処理
		/// </summary>
		private CAIShot() {
		}

		/// <summary>
		/// AI関係なく実行する初期化処理です。ここで必要な状態遷移を同時に行います。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		public override void setup(CShot entity, object privateMembers) {
			// Pure passthrough to CStateShotDefault.enemy. Because the class is not ISplitable,
			// CAIKnifeShot's split handling ignores these bullets.
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// AI関係なく実行する更新処理です。ここで必要な状態遷移を同時に行います。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="gameTime">更新に利用するゲーム時間情報。</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime) {
			// In textual order the static adaptee is initialized after instance, so the
			// constructor must never read adaptee.
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="gameTime">描画に利用するゲーム時間情報。</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime) {
			// Drawing is forwarded unchanged.
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態から脱出するときに一度だけ呼び出される初期化処理です。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="nextState">脱出先の状態。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState) {
			// Teardown is forwarded unchanged so the default shot can finish its exit.
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
