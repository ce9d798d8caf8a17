using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f9
{
	/// <summary>
	/// 青い『ふぇいく』の基本AIです。
	/// </summary>
	internal sealed class CAIF9 : CStateBase
	{
		public static readonly IState<CEnemy, object> instance = new CAIF9();
		/// <summary>
		/// <see cref="CAIF9"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private CAIF9()
		{
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CEnemy entity, object privateMembers)
		{
			/* とりあえず不死身にしておく */
			entity.maxLife = 999;
			// Set before base.setup so the base sees a single AI entry.
			entity.aiList.Count = 1;
			/* 速度 */
			entity.velocity = new Vector2(0.0f, 3.0f);
			/* 加速度 */
			entity.accelerate = new Vector2(0.0f, -0.03f);
			base.setup(entity, privateMembers);
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			// Exact match, so the switch to the attack AI and the stop in deceleration happen only
			// once.
			if(counter == 60)
			{
				/* ロジック */
				((CEntity)entity.aiList[0]).nextState = Wave00.Wave9.ai.AimedWaySpread.instance;
				/* 加速度 */
				entity.accelerate = Vector2.Zero;
			}
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState)
		{
			// Items drop only when the enemy dies by losing life, not when it leaves the state for
			// any other reason.
			if(entity.life <= 0)
			{
				// アイテム生成
				Vector2 position = entity.position;
				CItemManager.instance.create(position, 2);
			}
			base.teardown(entity, privateMembers, nextState);
		}
	}
}
