/*
 * On initialization, schedules a switch to the intro menu scene two seconds later through the game
 * timer.
 */
using UnityEngine;
using Idiom.Domain;
using Game.Logic;

namespace Idiom.Logic
{
    public class SplashManager : IInitialize
    {
        public SplashManager()
        {
        }

        public virtual void Initialize()
        {
            SceneManager sceneManager = BeanFactory.GetBean<SceneManager>();

            BeanFactory.GetBean<GameTimer>().AddCallback(delegate ()
            {
                sceneManager.IntroMenu();
            }, 2f);
        }
    }
}
