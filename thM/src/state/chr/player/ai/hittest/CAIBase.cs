// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CAIBase.cs] 当たり判定AIクラス
// ============================================================================
using System.Diagnostics;
using brarozo.nineball.data.input;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.gizmo;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.hittest
{
    /// <summary>
    ///     当たり判定AIクラス。
    /// </summary>
    internal abstract class CAIBase :
        CState<CEntity, CPlayer>
    {
        /// <summary>
        ///     敵機マネージャリスト。
        /// </summary>
        private readonly CEnemyManager[] enemyManagerList =
        {
            CEnemyManager.enemy,
            CEnemyManager.shadow
        };

        /// <summary>
        ///     アイテム当たり判定用バッファ。
        /// </summary>
        private readonly CItem[] itemHitTestBuffer = new CItem[24];

        /// <summary>
        ///     弾当たり判定用バッファ。
        /// </summary>
        private readonly CShot[] shotHitTestBuffer = new CShot[24];

        /// <summary>
        ///     被弾処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有ステート。
        ///     (キャスト済み)
        /// </param>
        protected abstract void onHit(CEntity entity, CPlayer privateMembers);

        /// <summary>
        ///     ステートを更新します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime)
        {
            // Shot, laser and enemy contact checks all pause while an event runs; the item pickup
            // loop below runs either way.
            if (!CEventManager.instance.isEventRunning)
            {
                Vector2 position = privateMembers.position;
                CShot shot =
                    CShotManager.enemy.hitTest(privateMembers);
                if (shot != null)
                {
                    // The first frame a shot overlaps the player counts as a graze, and the graze
                    // flag limits that to once per shot. A hit also needs a non-negative hitArea
                    // and a centre distance below it, so a shot with a negative hitArea can only
                    // be grazed.
                    if (!shot.graze)
                    {
                        shot.graze = true;
                        graze(privateMembers);
                        // グレイズボーナス
                        CInput.instance.startForce(EForcePreset.grazeBonus.
                            getPresetData());
                    }
                    if (shot.hitArea >= 0.0f)
                    {
                        if (Vector2.DistanceSquared(position, shot.position)
                            < shot.hitArea * shot.hitArea)
                        {
                            // What a hit actually does is left to each subclass's onHit; the shot
                            // is killed before onHit runs.
                            Trace.WriteLine("MISS : 弾に被弾");
                            shot.kill();
                            onHit(entity, privateMembers);
                        }
                    }
                }
                CLaser laser = null;
                int laserHit = CLaserManager.enemy.hitTest(privateMembers,
                    ref laser);
                if (laserHit != 0)
                {
                    // The manager's result only shows that the player touched some laser. That
                    // laser is then retested with the player's radius cut to .1 and the radius is
                    // restored at once; a positive result counts as a hit and any non-zero result
                    // as a graze.
                    float backupSize = privateMembers.hitArea;
                    privateMembers.hitArea = .1f;
                    laserHit = laser.hitTest(privateMembers);
                    privateMembers.hitArea = backupSize;
                    if (laserHit != 0)
                    {
                        // Continuous laser contact grazes once every 10 frames, on counters 0, 10,
                        // 20 and so on.
                        if ((entity.counter % 10) == 0)
                        {
                            graze(privateMembers);
                        }
                        if (laserHit > 0)
                        {
                            Trace.WriteLine("MISS : レーザーに被弾");
                            onHit(entity, privateMembers);
                        }
                    }
                }
                // Walks the list backwards, so shadows are checked before enemies. An enemy with a
                // negative hitAreaB, such as a CAIF7 shadow or one in EnemyApproachAI, never
                // counts as a contact hit. On a hit the enemy takes 10 damage only while the
                // player is not invincible, but onHit runs either way.
                for (int manager = enemyManagerList.Length; --manager >= 0; )
                {
                    CEnemy enemy = enemyManagerList[manager].hitTest(privateMembers);
                    if (enemy != null)
                    {
                        if (enemy.hitAreaB >= 0.0f)
                        {
                            if (Vector2.DistanceSquared(position, enemy.position)
                                < enemy.hitAreaB * enemy.hitAreaB)
                            {
                                Trace.WriteLine("MISS : 敵機に被弾");
                                if (!privateMembers.invincible)
                                {
                                    enemy.damage(10.0f);
                                }
                                onHit(entity, privateMembers);
                            }
                        }
                    }
                }
            }

            // Collects items one at a time until hitTest returns null, playing the score sound and
            // killing each one. An item whose life is already zero or below ends the whole update
            // at once.
            for (; ; )
            {
                CItem item =
                    CItemManager.instance.hitTest(privateMembers);
                if (item == null)
                {
                    break;
                }
                if (item.life <= 0)
                {
                    return;
                }
                CGame.se.play(EAudioIndex.score.getAsset());
                item.kill();
            }
        }

        /// <summary>
        ///     グレイズボーナスを追加します。
        /// </summary>
        /// <param name="player">
        ///     プレイヤー本体。
        /// </param>
        private void graze(CPlayer player)
        {
            CGame.se.play(EAudioIndex.graze.getAsset());
            CGizmoManager.instance.create(CStateGraze.instance, player.position);
            ++CVolatileData.graze;
            // The product is truncated before it is multiplied by 10, so the gain is always a
            // multiple of 10: a posRate.Y of 0.5 gives 25 * 10 = 250, and 1.0 gives 500.
            CVolatileData.score += ((int)(50.0f * player.posRate.Y)) * 10;
        }
    }
}
