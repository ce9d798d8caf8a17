/*
 * Models the single player character as a singleton that holds life, bombs, power and six child AI
 * entities. Its property setters have side effects. Raising power past a border in
 * powerUpBorderList raises powerLevel and can start item absorption. A higher life plays an extend
 * sound, and life at or below zero sends the game to the continue menu or the title. Toggling
 * isEnabledShotAndBomb adds the shot AI to the task manager or removes it. The soundEffect flag is
 * switched off around bulk resets so these setters stay silent.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.player.ai;
using brarozo.thM.state.scene;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.state.chr.player.ai.hittest;

namespace brarozo.thM.entity.game.flyweight.chr
{
	/// <summary>
	/// プレイヤーです。
	/// </summary>
	internal sealed class CPlayer : CCharacter
	{
		#region 定数
		/// <summary>
		/// 無敵時間(カウンタ値)
		/// </summary>
		public const int INVINCIBLE_INTERVAL = 120;
		/// <summary>
		/// 初期ミス数
		/// </summary>
		public const int MAXLIFE = 8;
		/// <summary>
		/// 初期ボム数
		/// </summary>
		public const short MAXBOMB = 8;
		/// <summary>
		/// MAXパワー値
		/// </summary>
		public const short MAXPOWER = 128;
		#endregion

		#region フィールド
		/// <summary>
		/// パワーアップ時のプレイヤー画像 高速モード用
		/// </summary>
		public Texture2D textureFast;
		/// <summary>
		/// パワーアップ時のプレイヤー画像 低速モード用
		/// </summary>
		public Texture2D textureSlow;
		/// <summary>
		/// ショットAI(高速モード)
		/// </summary>
		public IState fastShotState = CState.empty;
		/// <summary>
		/// ショットAI(低速モード)
		/// </summary>
		public IState slowShotState = CState.empty;
		/// <summary>
		/// ミサゴ過去記録の残存値
		/// </summary>
		public float sealAlpha;
		/// <summary>
		/// プレイヤー種別
		/// </summary>
		public EPlayer type;
		/// <summary>
		/// ボム残数
		/// </summary>
		public short bomb;
		/// <summary>
		/// プレイヤー移動AI
		/// </summary>
		public readonly CEntity aiMove;
		/// <summary>
		/// ショットAI
		/// </summary>
		public readonly CEntity aiShot;
		/// <summary>
		/// ボムAI
		/// </summary>
		public readonly CEntity aiBomb;
		/// <summary>
		/// 判定AI
		/// </summary>
		public readonly CEntity aiHitTest;
		/// <summary>
		/// アイテム吸い込みAI
		/// </summary>
		public readonly CEntity aiItemVacuumUp;
		/// <summary>
		/// ミサゴの記録を取る AI
		/// </summary>
		public readonly CEntity aiSealViewer;
		/// <summary>
		/// 行動できる領域を示す矩形。
		/// </summary>
		public readonly Rectangle fieldArea;
		/// <summary>
		/// 効果音を出すかどうか。
		/// </summary>
		public bool soundEffect;
		/// <summary>
		/// 業務の共有モードかどうか
		/// </summary>
		public bool fine;
		/// <summary>
		/// パワーアップ位置表
		/// </summary>
		public readonly short[] powerUpBorderList = { 0, 8, 24, 48, 80, MAXPOWER };
		/// <summary>
		/// 有効なプレイヤーショットとボムの有無
		/// </summary>
		private bool m_enabledShotAndBomb;
		/// <summary>
		/// パワー値
		/// </summary>
		private short m_power;
		/// <summary>
		/// パワーアップ効果音のアセット名
		/// </summary>
		private readonly string sePowerAssetName = EAudioIndex.powerup.getAsset();
		/// <summary>
		/// 機体追加効果音のアセット名
		/// </summary>
		private readonly string seExtendAssetName = EAudioIndex.extend.getAsset();
		/// <summary>
		/// 高速モードの基本速度
		/// </summary>
		public float baseSpeedFast = 4f;
		/// <summary>
		/// 低速モードの基本速度
		/// </summary>
		public float baseSpeedSlow = 2.5f;
		/// <summary>
		/// 分解するときに足す値
		/// </summary>
		public int dissolve = 10;
		#endregion

		#region プロパティ
		/// <summary>
		/// 有効なプレイヤーショットとボムの有無
		/// </summary>
		public bool isEnabledShotAndBomb
		{
			get
			{
				return m_enabledShotAndBomb;
			}
			set
			{
				// The setter acts only on a real change, so assigning true twice never adds aiShot
				// to the task manager a second time.
				if(value != m_enabledShotAndBomb)
				{
					m_enabledShotAndBomb = value;
					if(value)
					{
						// タスクを復活させる。
						taskManager.Add(aiShot);
					}
					else
					{
						// タスクを削除する。
						IState state = aiShot.currentState;
						// The current shot state is captured first. The entity is then removed,
						// and commit applies the removal at once. Finally the captured state is
						// set back as nextState, so the shot AI resumes that state when it is
						// added again.
						taskManager.Remove(aiShot);
						taskManager.commit();
						aiShot.nextState = state;
					}
				}
			}
		}
		/// <summary>
		/// パワーレベル
		/// </summary>
		public short powerLevel { get; private set; }
		/// <summary>
		/// 自機の戦闘エリア内での横成分と縦成分の位置
		/// </summary>
		public Vector2 posRate { get; private set; }
		/// <summary>
		/// パワー値
		/// </summary>
		public short power
		{
			get
			{
				return m_power;
			}
			set
			{
				// The stored value is capped at MAXPOWER, so 200 becomes 128. The level search
				// below still uses the uncapped value.
				m_power = (short)Math.Min(value, MAXPOWER);
				int length = powerUpBorderList.Length;
				// Walks powerUpBorderList from the top down to the last border that is not above
				// value. With value 30, the borders 128, 80 and 48 are above it and 24 is not, so
				// length stops at 2. With a negative value every border is above it, and length
				// ends at -1.
				do
				{
					--length;
				} while(length >= 0 && powerUpBorderList[length] > value);
				// Effects run only when the level rises. A drop changes powerLevel but leaves the
				// sound and the vacuum AI alone.
				if(powerLevel < length)
				{
					if(soundEffect)
					{
						CGame.se.play(sePowerAssetName);
					}
					// This reads the capped getter, so the branch runs only when power reaches
					// 128. All enemy shots are turned into items and the vacuum AI starts.
					if(power >= MAXPOWER)
					{
						// ショットアイテム吸収
						CShotManager.enemy.ForEach(CShotManager.changeItem);
						aiItemVacuumUp.nextState = CAIItemVacuumUp.instance;
					}
					else
					{
						// A level rise below the cap clears the vacuum AI.
						aiItemVacuumUp.nextState = CState.empty;
					}
				}
				// A -1 from a negative value is clamped to level 0.
				powerLevel = (short)Math.Max(length, 0);
			}
		}
		/// <summary>
		/// プレイヤーの位置(座標)
		/// </summary>
		public override Vector2 position
		{
			get
			{
				return base.position;
			}
			set
			{
				// posRate comes from the offset inside fieldArea, clamped in both directions. It
				// is linear across the width and follows an out-quad curve down the height. It is
				// computed before the base position is stored.
				posRate = new Vector2(
					CInterpolate.amountLinearClamp(
						value.X - fieldArea.X, fieldArea.Width),
					CInterpolate.amountOutQuadClamp(
						value.Y - fieldArea.Y, fieldArea.Height));
				base.position = value;
			}
		}
		/// <summary>
		/// ミス残機(体???)
		/// </summary>
		public override int life
		{
			get
			{
				return base.life;
			}
			set
			{
				// The new value is compared against the old life, so the extend sound plays only
				// when life increases and soundEffect is on.
				if(soundEffect && life < value)
				{
					CGame.se.play(seExtendAssetName);
				}
				base.life = value;
				// Life is read back through the getter after the base setter has run.
				if(life <= 0)
				{
					// If a continue is available, the game scene pauses into the continue menu.
					// Otherwise the scene switches straight to the title.
					if(CVolatileData.isAvailableContinue)
					{
						CSceneGame.instance.pause(
							thM.state.menu.pause.CAIContinue.instance);
					}
					else
					{
						CGame.instance.scene.nextState =
							thM.state.scene.title.CSceneTitle.instance;
					}
				}
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// プレイヤーを初期化します。
		/// </summary>
		private CPlayer()
		{
			animationSprite.layer = ELayer.player.getLayer();
			// All six AI entities belong to this player and have no state of their own until one
			// is assigned.
			aiMove = new CEntity(null, this);
			aiShot = new CEntity(null, this);
			aiBomb = new CEntity(null, this);
			aiHitTest = new CEntity(null, this);
			aiItemVacuumUp = new CEntity(null, this);
			aiSealViewer = new CEntity(null, this);
			gotoHomePosition();
			// Sound is muted while maxLife is assigned, so that assignment plays no effect.
			soundEffect = false;
			maxLife = MAXLIFE;
			soundEffect = true;
			Rectangle area = CFrame.instance.fieldArea;
			// Inflating by -8 shrinks the frame's field by 8 on each side, so its width and height
			// each lose 16.
			area.Inflate(-8, -8);
			fieldArea = area;
			decay = 1f;
		}
		#endregion

		#region インスタンス
		/// <summary>
		/// プレイヤーのインスタンス
		/// </summary>
		public static readonly CPlayer instance = new CPlayer();
		#endregion

		#region メソッド
		/// <summary>
		/// プレイヤーの値を初期化します。
		/// </summary>
		public override void resetParameters()
		{
			// Sound is muted so any setter the base reset passes through stays silent.
			soundEffect = false;
			base.resetParameters();
			soundEffect = true;
		}
		/// <summary>
		/// インスタンスを廃棄します。
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			// The backing field is cleared directly, not through the property, so no task manager
			// calls are made. A later assignment of true adds aiShot again.
			m_enabledShotAndBomb = false;
		}
		/// <summary>
		/// 無敵状態を開始します。
		/// </summary>
		/// <param name="counter">無敵時間の初期カウンタ</param>
		public void startInvincible(int counter)
		{
			aiHitTest.nextState = CAIInvincible.instance;
			// The invincible state is committed immediately instead of on the next tick. The
			// counter passed in is then set as the delay.
			aiHitTest.commitNextState(true);
			aiHitTest.delayChangeState = counter;
		}
		/// <summary>
		/// デフォルトの位置に移動します。
		/// </summary>
		public void gotoHomePosition()
		{
			// This goes through the position setter, so posRate is refreshed too.
			position = new Vector2(214f, 432f);
			velocity = Vector2.Zero;
		}
		/// <summary>
		/// 残機とボムを回復させ、パワーを初期化します。
		/// </summary>
		public void resetLifeAndBomb()
		{
			soundEffect = false;
			bool practice = thM.state.menu.title.CAIStateMain.instance.practice;
			CPreferenceData prefData = CGame.preferenceData.data;
			// Practice mode uses MAXLIFE and MAXBOMB; otherwise the stored preferences are used. A
			// stored life of 0 or below would go through the life setter's continue-or-title path
			// at once.
			life = practice ? MAXLIFE : prefData.amountLife;
			bomb = practice ? MAXBOMB : prefData.amountBomb;
			// In practice mode power jumps to MAXPOWER. If the level rises, this converts enemy
			// shots into items and starts the vacuum AI.
			power = practice ? MAXPOWER : (short)0;
			dissolve = 10;
			// Every reset ends with INVINCIBLE_INTERVAL (120) counts of invincibility.
			startInvincible(INVINCIBLE_INTERVAL);
			soundEffect = true;
		}
		#endregion
	}
}
