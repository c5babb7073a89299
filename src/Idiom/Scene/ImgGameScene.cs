/*
 * Sets up the image guessing game. ImgLevelManager is registered as LevelManager before anything
 * else. Then the audio, analytics and ad managers, the sound effects and the game panes are
 * requested from BeanFactory.
 */
using Game.Logic;
using Game.Scene;
using Idiom.Logic;
using UnityEngine;


namespace Idiom.Scene
{
    public class ImgGameScene :SceneSupport
    {
        protected override void InitLogic()
        {
            // Order matters: ImgQuestionPane's constructor and AnalyticsManager.Initialize both
            // read LevelManager from BeanFactory.
            BeanFactory.AddBean(typeof(LevelManager), new ImgLevelManager());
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
            BeanFactory.GetBean<UI.ImgQuestionPane>();
            BeanFactory.GetBean<UI.GameInputPane>();
            BeanFactory.GetBean<UI.GameAnswerPane>();
            BeanFactory.GetBean<UI.GameExplainPane>();
            BeanFactory.GetBean<UI.GameAvatarPane>();
        }
    }
}
