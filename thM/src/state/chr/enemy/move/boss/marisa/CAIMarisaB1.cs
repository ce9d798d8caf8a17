namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.enemy.move.boss.marisa.Attack;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// AI: 妖怪の影 移動
	/// </summary>
	internal sealed class CAIMarisaB1 : CState<CVariableOwner, object> {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIMarisaB1();

		/// <summary>
		/// CAIMarisaB1 のインスタンスを初期化します。
		/// </summary>
		private CAIMarisaB1() {
		}

		/// <summary>
		/// 状態が開始したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// The owner must be a CEnemy, or the cast throws.
			CEnemy parent = (CEnemy)entity.owner;
			// Invincibility is switched on when this state is entered, and this class's teardown
			// leaves it set.
			parent.invincible = true;
			// The assignment both sets homePosition to the default and starts a slowing move there
			// over 60.
			parent.moveSlowdown(parent.homePosition = CEnemy.defaultHomePosition, 60);
			// Control moves to the pattern AI slot, which is set to wait for an event. update,
			// draw and teardown here do nothing, so this state only idles afterwards.
			EBossAI.pattern.getEntity(parent).nextState = EventWaitPatternState.instance;
		}

		/// <summary>
		/// 状態を更新するとき、対象のエンティティ1つあたり1回だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// なにもしない
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ群。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// なにもしない
		}

		/// <summary>
		/// 状態が終了したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="nextState">次に実行する状態情報。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// なにもしない
		}
	}
}
