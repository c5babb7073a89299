/*
 * Sets up the chain game scene. It registers ChainLevelManager as the LevelManager bean, then
 * requests the audio, analytics and ad managers, the sound-effect renderer and the game panes,
 * including ChainHistoryPane, from BeanFactory without keeping the results.
 */
using Game.Logic;
using Game.Scene;
using Idiom.Logic;
using UnityEngine;


namespace Idiom.Scene
{
    public class ChainGameScene :SceneSupport
    {
        protected override void InitLogic()
        {
            // Must precede the other requests: AnalyticsManager reads LevelManager from
            // BeanFactory and should find this ChainLevelManager there.
            BeanFactory.AddBean(typeof(LevelManager), new ChainLevelManager());
            BeanFactory.GetBean<AudioManager>();
            BeanFactory.GetBean<AnalyticsManager>();
            BeanFactory.GetBean<AdManager>();
        }

        protected override void InitRenderer()
        {
            BeanFactory.GetBean<Render.PlayerSoundEffect>();
        }

        protected override void InitUI()
        {
            BeanFactory.GetBean<UI.GameUI>();
            BeanFactory.GetBean<UI.BgMusicHandler>();
            BeanFactory.GetBean<UI.ChainHistoryPane>();
            BeanFactory.GetBean<UI.GameInputPane>();
            BeanFactory.GetBean<UI.GameAnswerPane>();
            BeanFactory.GetBean<UI.GameAvatarPane>();
            BeanFactory.GetBean<UI.GameDetailPane>();
        }
    }
}
