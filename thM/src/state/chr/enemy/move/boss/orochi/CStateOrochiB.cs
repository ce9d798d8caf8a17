/*
 * Sets up a boss with six phase modes in a fixed order, starting with a move-to-home opener and
 * ending with spell cards. CStateOrochiB passes fixed numbers to CStateBossBase and lists its
 * modes. CAIOrochiB4S, the last spell card, uses CAISpellBG and ShotAtPlayerState. CAIOrochiB1
 * makes the boss invincible, moves it back to the default home position and hands the pattern AI
 * to EventWaitReturnState.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.enemy.move.boss.orochi.Attack;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>オロチ ステートB (海豚)</summary>
    internal sealed class CStateOrochiB : CStateBossBase
    {
        /// <summary>インスタンス</summary>
        public static readonly IState<CEnemy, object> instance = new CStateOrochiB();

        /// <summary>CStateOrochiB 既定のコンストラクタ</summary>
        public CStateOrochiB() : base(47000, 5000, new Microsoft.Xna.Framework.Rectangle(0, 32, 112, 16))
        {
        }

        protected override IState[] mode {
            get {
                // A new array is built on each read, so one caller's changes to the array do not
                // reach another.
                return new IState[] {
                    CAIOrochiB1.instance,
                    CAIOrochiB1S.instance,
                    CAIOrochiB2S.instance,
                    CAIOrochiB3.instance,
                    CAIOrochiB3S.instance,
                    CAIOrochiB4S.instance
                };
            }
        }
    }

    [CSpellCard]
    internal sealed class CAIOrochiB4S : CStateSpellModeBase
    {
        public static readonly IState<CVariableOwner, object> instance =
            new CAIOrochiB4S();

		// 神霊「隕鉄召喚幻陣」
        private CAIOrochiB4S() : base(2500000, 7f, CONTENT.texTextSpellCard1.src, new Rectangle(0, 528, 426, 48))
        {
		}

		protected override IState stateSpellBG {
			get {
				return CAISpellBG.instance;
			}
		}

		protected override IState stateFirstBullet {
			get {
				return Attack.ShotAtPlayerState.instance;
			}
		}
	}

	/// <summary>オロチ ステートB1 無敵状態でホーム位置へ移動し、待機AIをセット</summary>
    internal sealed class CAIOrochiB1 : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance =
			new CAIOrochiB1();

        private CAIOrochiB1() { }

		public override void setup(CVariableOwner entity, object privateMembers)
        {
			CEnemy owner = (CEnemy)entity.owner;
			// Teardown in this class is empty, so invincible is left set when this state ends.
			owner.invincible = true;
			// 位置設定機能にまかせる
			owner.moveSlowdown(owner.homePosition = CEnemy.defaultHomePosition, 80);
			// 次のAIをセット
			EBossAI.pattern.getEntity(owner).nextState = Attack.EventWaitReturnState.instance;
        }

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
        }
    }

}
