/*
 * A multithreaded update strategy for a flyweight factory. It splits the factory's entity list
 * between thread pool callbacks and the main thread, then waits for the callbacks to finish. The
 * constructor builds one callback per pool thread. Callback k updates the entities at indices
 * count-1-k, count-1-k-N and so on, where N is the pool thread count, and skips entities marked
 * forceMainThread. update publishes the list and its count under syncLock, sets working to N and
 * queues every callback. It then updates the forceMainThread entities itself with the real
 * GameTime and yields until working reaches zero. draw draws all entities while holding the list's
 * SyncRoot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.thread;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.manager
{
    /// <summary>
    /// フライウェイトファクトリを処理は、マルチスレッドが有効な場合に使われる状態です。
    /// </summary>
    /// <remarks>
    /// Singletonパターンで制作されています。参照は instance フィールドから行ってください。
    /// </remarks>
    internal sealed class CStateFlyweightWithThreading : CState<CFlyweightFactory, List<IEntity>>
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private CStateFlyweightWithThreading()
        {
            // One callback per pool thread; the count is read once at construction.
            int i = CThreadPool.count;
            updateCallbackList = new WaitCallback[i];
            while(--i >= 0)
            {
                // A fresh copy per iteration gives each lambda its own slot number instead of
                // sharing the loop variable.
                int index = i;
                updateCallbackList[index] = _ =>
                {
                    List<IEntity> entities;
                    int entityCount;
                    // The list and count published by update are read under the same lock update
                    // uses to write them.
                    lock(syncLock)
                    {
                        entities = tasks;
                        entityCount = count;
                    }
                    // With 4 pool threads and 10 entities, callback 0 updates indices 9, 5 and 1,
                    // and callback 3 updates 6 and 2. Every index goes to exactly one callback.
                    int j = entityCount - index - 1;
                    while(j >= 0)
                    {
                        CCharacter chara;
                        // Each element read takes the list's SyncRoot, the same lock the main
                        // thread and draw use.
                        lock(((ICollection)entities).SyncRoot)
                        {
                            chara = (CCharacter)entities[j];
                        }
                        if(!chara.forceMainThread)
                        {
                            // Worker threads pass null as the GameTime; only main-thread entities
                            // receive the real one.
                            chara.update(null);
                        }
                        j -= CThreadPool.count;
                    }
                    // Each callback decrements working exactly once, after its whole stride, and
                    // update waits for the count to reach zero.
                    lock(syncLock)
                    {
                        --working;
                    }
                };
            }
        }

        #endregion

        #region 定数

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>更新処理用Callback配列。</summary>
        private readonly WaitCallback[] updateCallbackList;
        /// <summary>スレッド変数用ロックオブジェクト</summary>
        private readonly object syncLock = new object();
        /// <summary>スレッドで処理する実体</summary>
        private List<IEntity> tasks;
        /// <summary>処理中のスレッドの総数</summary>
        private int working;
        /// <summary>実体の数</summary>
        private int count;

        #endregion

        #region メソッド

        /// <summary>
        /// 初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CFlyweightFactory entity, List<IEntity> privateMembers)
        {
        }

        /// <summary>
        /// 管理している実体を、スレッドプールとメインスレッドで分担して更新します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        /// <remarks>
        /// フレーム飛ばしが有効になった場合もこちらだけ毎フレーム処理します。
        /// </remarks>
        public override void update(CFlyweightFactory entity, List<IEntity> privateMembers, GameTime gameTime)
        {
            lock(((ICollection)privateMembers).SyncRoot)
            {
                tasks = privateMembers;
                // The count is fixed for this frame; the callbacks never see entities added later.
                count = privateMembers.Count;
            }
            // working is set to the number of callbacks queued below, one decrement each.
            working = updateCallbackList.Length;
            // With an empty list nothing is queued and the wait loop is skipped.
            if(count > 0)
            {
                int i = working;
                while(--i >= 0)
                {
                    CThreadPoolWrapper.add(updateCallbackList[i]);
                }
                // The main thread walks every index while the workers run, updating only the
                // entities the workers skip.
                i = count;
                while(--i >= 0)
                {
                    CCharacter chara;
                    lock(((ICollection)privateMembers).SyncRoot)
                    {
                        chara = (CCharacter)privateMembers[i];
                    }
                    if(chara.forceMainThread)
                    {
                        chara.update(gameTime);
                    }
                }
                // Polls working under syncLock and yields with Thread.Sleep(0) between polls, so
                // update returns only after every queued callback has finished.
                bool loop = true;
                do
                {
                    lock(syncLock)
                    {
                        loop = working > 0;
                    }
                    Thread.Sleep(0);
                } while(loop);
            }
        }

        /// <summary>
        /// 描画命令をストアします。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void draw(CFlyweightFactory entity, List<IEntity> privateMembers, GameTime gameTime)
        {
            // The lock is held across the whole draw loop, so the list cannot change while it is
            // being drawn.
            lock(((ICollection)privateMembers).SyncRoot)
            {
                int i = privateMembers.Count;
                while(--i >= 0)
                {
                    ((ITask)privateMembers[i]).draw(gameTime);
                }
            }
        }

        /// <summary>
        /// 次の状態へ遷移する際の終了処理を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CFlyweightFactory entity, List<IEntity> privateMembers, IState nextState)
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体です。
        /// </summary>
        public static readonly IState<CFlyweightFactory, List<IEntity>> instance = new CStateFlyweightWithThreading();

        #endregion
    }
}
