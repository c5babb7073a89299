/*
 * Checks the shared framework pieces that the game is built on: the event queue's delivery order,
 * a timer's one-shot callback, and the lifetime of beans. The event test drives GameEventManager
 * on its own. The timer and bean tests go through GameTest's Host, whose wait and click commands
 * advance game time and switch scenes.
 */
using System.Collections.Generic;
using Game.Domain;
using Game.Logic;
using Idiom.Logic;
using Xunit;

namespace Idiom.Tests
{
    public class FrameworkTests : GameTest
    {
        [Fact]
        public void QueuedEventsWaitForTheNextSendAndGoOutInOrder()
        {
            GameEventManager events = new GameEventManager();
            List<string> received = new List<string>();
            events.AddListener("a", e => { received.Add("a1:" + e.Data); events.Broadcast("b", null); });
            events.AddListener("a", e => received.Add("a2:" + e.Data));
            events.AddListener("b", e => received.Add("b"));

            events.Broadcast("a", 1);
            events.Broadcast(new GameEvent("a", 2));
            Assert.Empty(received);
            // The third argument sends b at once, ahead of the two a events that are still queued.
            events.Broadcast("b", null, true);
            Assert.Equal(new[] { "b" }, received);

            // The flush sends a with 1, then a with 2, each to both listeners in the order they
            // were added. The two b events that the first listener queues during the flush go out
            // in that same flush, after them, for seven entries in all.
            events.BroadcastPendingEvents();
            Assert.Equal(new[] { "b", "a1:1", "a2:1", "a1:2", "a2:2", "b", "b" }, received);
            // The queue is empty after a flush, so a second flush adds nothing.
            events.BroadcastPendingEvents();
            Assert.Equal(7, received.Count);
        }

        [Fact]
        public void ATimerCallbackRunsOnceAfterItsDelay()
        {
            int calls = 0;
            BeanFactory.GetBean<GameTimer>().AddCallback(() => calls++, 1f);
            Run("wait 0.9");
            Assert.Equal(0, calls);
            // Time is now 0.9 + 0.2 = 1.1 seconds, past the 1 second delay, so the callback has
            // run once; the further 0.5 seconds shows it does not repeat.
            Run("wait 0.2");
            Assert.Equal(1, calls);
            Run("wait 0.5");
            Assert.Equal(1, calls);
        }

        private class SelfAskingBean : IInitialize, IDestroy
        {
            public SelfAskingBean Found;
            public bool Destroyed;

            public void Initialize()
            {
                // The test expects this same instance back, so the factory must hand out a bean
                // while its own Initialize is still running.
                Found = BeanFactory.GetBean<SelfAskingBean>();
            }

            public void OnDestroy()
            {
                Destroyed = true;
            }
        }

        [Fact]
        public void BeansAreMadeOncePerSceneAndDroppedAtItsEnd()
        {
            OpenMode("ImgGameButton");
            SelfAskingBean bean = BeanFactory.GetBean<SelfAskingBean>();
            Assert.Same(bean, bean.Found);
            LevelManager levels = Levels();
            // In picture mode the LevelManager bean is the ImgLevelManager, and asking again gives
            // the same object.
            Assert.IsType<ImgLevelManager>(levels);
            Assert.Same(levels, Levels());

            // Going back to the menu ends the scene, which calls OnDestroy on the bean. Reopening
            // the mode then makes a new bean and a new level manager.
            Run("click Canvas/ControlPane/ReturnButton", "click Canvas/ButtonPane/ImgGameButton");
            Assert.True(bean.Destroyed);
            Assert.NotSame(bean, BeanFactory.GetBean<SelfAskingBean>());
            Assert.NotSame(levels, Levels());
        }
    }
}
