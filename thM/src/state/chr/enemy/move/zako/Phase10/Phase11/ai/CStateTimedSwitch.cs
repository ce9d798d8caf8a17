using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;

namespace brarozo.thM.state.chr.enemy.move.zako.Phase10.Phase11.ai
{
	/// <summary>
	/// 一定フレーム数の経過後に次の AI 状態へ遷移させる AI 状態を表します。
	/// </summary>
	internal sealed class CStateTimedSwitch : CState<CVariableOwner, object>
	{
		/// <summary>
		/// 60フレーム（1秒）で遷移する AI 状態を表す
		/// <see cref="IState{CVariableOwner, Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> ShortTimer = new CStateTimedSwitch(60);
		/// <summary>
		/// 150フレーム（2.5秒）で遷移する AI 状態を表す
		/// <see cref="IState{CVariableOwner, Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> LongTimer = new CStateTimedSwitch(150);

		/// <summary>
		/// 移行までのフレーム数。
		/// </summary>
		private readonly int expires;

		/// <summary>
		/// 指定したフレーム数で遷移する AI を作成します。
		/// </summary>
		/// <param name="expires">移行までのフレーム数。</param>
		private CStateTimedSwitch(int expires)
		{
			this.expires = expires;
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Restarts the counter so the expiry is measured from entering this state.
			entity.resetCounter();
		}

		/// <summary>
		/// 経過時間に応じて状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// The null check keeps any transition already requested from being overwritten. The >=
			// comparison still fires if the counter has passed expires.
			if(entity.counter >= expires && entity.nextState == null)
			{
				// The target is chosen by instance identity: ShortTimer goes to RedRiceState, and
				// any other instance goes to ChocolateCardState.
				entity.nextState = (this == ShortTimer) ? CAIAimedShot.RedRiceState : CAIAimedShot.ChocolateCardState;
			}	// if
		}

		/// <summary>
		/// 従来の方法で状態を描画します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態の後始末を行います。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}	// class
}	// namespace
