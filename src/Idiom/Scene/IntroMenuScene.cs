/*
 * Sets up the intro menu with only the analytics manager and three UI beans: the menu, the
 * settings pane and the privacy pane. No LevelManager is registered and no renderer is created.
 */
using Game.Scene;
using Idiom.Logic;

namespace Idiom.Scene
{
    public class IntroMenuScene:SceneSupport
    {
        protected override void InitLogic()
        {
            BeanFactory.GetBean<AnalyticsManager>();
        }
        protected override void InitRenderer()
        {
        }

        protected override void InitUI()
        {
            BeanFactory.GetBean<UI.IntroMenuUI>();
            BeanFactory.GetBean<UI.SettingPane>();
            BeanFactory.GetBean<UI.PrivacyPane>();
        }
    }
}
