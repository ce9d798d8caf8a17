using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.collision;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.overlay;
using brarozo.thM.entity.overlay.flyweight;
using brarozo.thM.state.chr.enemy.carriage.boss;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move;
using brarozo.thM.state.chr.enemy.move.boss.genya.Phase9;
using brarozo.thM.state.component;
using brarozo.thM.state.manager;
using brarozo.thM.state.menu.spell;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.genya
{
	#region 橘 数奈爍
	/// <summary>
	/// 橘 数奈爍モード B 状態です。
	/// 
	/// B (非スペルカード/移動型ボス)
	/// </summary>
	sealed class CStateGenyaB : CStateBossBase
	{
		#region プロパティ
		/// <summary>
		/// モードを取得します。
		/// </summary>
		protected override IState[] mode
		{
			get
			{
				// A new array is built on every read, so a caller that changes one result does not
				// affect the next read.
				return new IState[]
				{
					CAIGenyaB1.instance,
					CAIGenyaB1S.instance,
					CAIGenyaB2S.instance,
					CAIGenyaB3.instance,
					CAIGenyaB3S.instance,
					CAIGenyaB4S.instance,
				};
			}
		}
		#endregion

		#region フィールド
		/// <summary>
		/// 唯一実体を取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateGenyaB();
		#endregion

		/// <summary>
		/// デフォルト コンストラクタです。
		/// </summary>
		public CStateGenyaB()
			: base(60000, 5000, new Rectangle(0, 66, 106, 16))
		{
		}
	}
	#endregion // 橘 数奈爍

	#region 橘 数奈爍スペル
	/// <summary>
	/// 橘 数奈爍スペル覇[審判の門] 開始状態です。
	/// </summary>
	sealed class CAIGenyaC1 : CState<CVariableOwner, object>
	{
		#region メソッド

		/// <summary>
		/// 状態が開始します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// patternからこのbossのpatternを決めるための状態に
			//状態を変更。
			CEntity inST = EBossAIExtension.getEntity(EBossAI.pattern, (CEnemy)entity.owner);
			// The reserved state is committed immediately so the pattern entity leaves its current
			// pattern now. Only after that is the real next state queued. Swapping these steps
			// would commit the rotating-card state at once instead of holding it back.
			inST.nextState = CAIList.reserved;
			inST.commitNextState(false);
			inST.nextState = Phase9.GenyaRotatingCardState.RotateRightFirst;
			// The queued rotating-card state takes over only after a delay of 120.
			inST.delayChangeState = 120;
			// The timer value is set before startTimer so the countdown begins from 40.
			CGauge.instance.timer = 40;
			CGauge.instance.startTimer();
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="gameTime">
		/// このタイマー更新に関するスナップショットのようなもの。
		/// </param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態の描画を開始します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="gameTime">
		/// このタイマー更新に関するスナップショットのようなもの。
		/// </param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態を終了させます。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="nextState">次に設定する状態。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
		#endregion

		#region フィールド
		/// <summary>
		/// 唯一実体を取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIGenyaC1();
		#endregion

		#region リガード

		/// <summary>
		/// アクセスを受け付けないデフォルト コンストラクタです。
		/// </summary>
		private CAIGenyaC1()
		{
		}

		#endregion
	}
	#endregion // 橘 数奈爍
}
