/*
 * Moves a cut-in portrait from wherever it is when the state starts to a fixed target position,
 * colour and layer over a set number of counts, then hands the portrait on. Each static instance
 * is one preset. The face and back presets for the player and enemy end white or gray and then
 * switch to the inherited instance. The exit presets end transparent and then switch to the empty
 * state.
 */
namespace brarozo.thM.state.manager.talk.cutin {
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.manager.talk;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// 指定した位置から、指定した位置まで立ち絵を移動させる状態。
	/// </summary>
	internal sealed class CStateAnimation : CStateStatic {
		/// <summary>
		/// プレイヤー立ち絵退場
		/// </summary>
		public static readonly IState<CEventCutin, object> playerExit =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkBackground.getLayer(),
				new Vector2(-128, 512), Color.TransparentWhite);

		/// <summary>
		/// 自機立ち絵裏
		/// </summary>
		public static readonly IState<CEventCutin, object> playerFlipBack =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkBackground.getLayer(),
				new Vector2(32 + 112, 512 + 16), Color.Gray);

		/// <summary>
		/// 自機立ち絵表
		/// </summary>
		public static readonly IState<CEventCutin, object> playerFlipFace =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkForeground.getLayer(),
				new Vector2(32 + 72, 512), Color.White);

		/// <summary>
		/// 立ち絵退場間隔
		/// </summary>
		private const int INTERVAL = 20;

		/// <summary>
		/// 立ち絵退場間隔
		/// </summary>
		private readonly int interval;

		/// <summary>
		/// 敵立ち絵退場
		/// </summary>
		public static readonly IState<CEventCutin, object> enemyExit =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkBackground.getLayer(),
				new Vector2(32 + 480, 512), Color.TransparentWhite);

		/// <summary>
		/// 敵立ち絵裏
		/// </summary>
		public static readonly IState<CEventCutin, object> enemyFlipBack =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkBackground.getLayer(),
				new Vector2(32 + 320, 512 + 16), Color.Gray);

		/// <summary>
		/// 敵立ち絵表
		/// </summary>
		public static readonly IState<CEventCutin, object> enemyFlipFace =
			new CStateAnimation(INTERVAL,
				ELayer.cutInTalkForeground.getLayer(),
				new Vector2(32 + 320 - 32, 512), Color.White);

		/// <summary>
		/// 状態が終わるときの位置
		/// </summary>
		private readonly Vector2 targetPosition;

		/// <summary>
		/// 状態が終わるときの色
		/// </summary>
		private readonly Color targetColor;

		/// <summary>
		/// Layer depth applied to the portrait when the state starts. The face presets use the
		/// foreground talk layer, while the back and exit presets use the background one.
		/// </summary>
		private readonly float layer;

		/// <summary>
		/// CStateAnimation のインスタンスを初期化します。
		/// </summary>
		/// <param name="interval">移動時間</param>
		/// <param name="layer">描画レイヤー</param>
		/// <param name="targetPosition">移動先</param>
		/// <param name="targetColor">終了時の色</param>
		private CStateAnimation(int interval, float layer,
			Vector2 targetPosition, Color targetColor) {
			// Every preset passes INTERVAL, which is 20 counts.
			this.interval = interval;
			this.layer = layer;
			this.targetColor = targetColor;
			this.targetPosition = targetPosition;
		}

		/// <summary>
		/// 状態が開始したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:CCutInManager が渡されます。</param>
		public override void setup(CEventCutin entity, object privateMembers) {
			base.setup(entity, privateMembers);
			// The current colour and position are captured before the counter is reset, so update
			// interpolates from wherever the previous state left the portrait.
			entity.startColor = entity.color;
			entity.startPosition = entity.position;
			entity.resetCounter();
			entity.layer = layer;
		}

		/// <summary>
		/// 状態を更新するとき、対象のエンティティ1つあたり1回だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:CCutInManager が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CEventCutin entity, object privateMembers, GameTime gameTime) {
			// The same weight, derived from counter and interval, drives both the position lerp
			// and the colour lerp. With INTERVAL 20, the hand-off below happens once the counter
			// reaches 20.
			float amount = CInterpolate.amountOutQuadClamp(entity.counter, interval);
			entity.position = Vector2.Lerp(entity.startPosition,
				targetPosition, amount);
			entity.color = Color.Lerp(entity.startColor,
				targetColor, amount);
			if (entity.counter >= interval) {
				// The exit check compares this instance by reference with the two exit presets.
				entity.nextState = this == playerExit || this == enemyExit ?
					brarozo.nineball.state.CState.empty : instance;
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
