/*
 * Sets up the splash scene with analytics, SplashManager and AdManager, and no renderer or UI
 * beans. AdManager's splash-ad path applies when the scene name starts with Splash and consent is
 * recorded.
 */
using Game.Scene;
using Idiom.Logic;
using UnityEngine;

namespace Idiom.Scene
{
    public class SplashScene : SceneSupport
    {
        protected override void InitLogic()
        {
            BeanFactory.GetBean<AnalyticsManager>();
            BeanFactory.GetBean<SplashManager>();
            BeanFactory.GetBean<AdManager>();
        }

        protected override void InitRenderer()
        {
        }

        protected override void InitUI()
        {
        }
    }
}
