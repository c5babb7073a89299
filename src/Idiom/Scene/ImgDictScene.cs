/*
 * Sets up the image dictionary scene with ImgLevelManager as the LevelManager bean, plus
 * DictManager, DictUI and the image question, answer and explain panes. Unlike ImgGameScene, it
 * requests no AdManager, GameUI or GameInputPane.
 */
using Game.Logic;
using Game.Scene;
using Idiom.Logic;
using UnityEngine;

namespace Idiom.Scene
{
    public class ImgDictScene : SceneSupport
    {
        protected override void InitLogic()
        {
            // Registered first so that ImgQuestionPane, whose constructor fetches LevelManager,
            // gets the image level manager.
            BeanFactory.AddBean(typeof(LevelManager), new ImgLevelManager());
            BeanFactory.GetBean<AnalyticsManager>();
            BeanFactory.GetBean<AudioManager>();
            BeanFactory.GetBean<DictManager>();
        }

        protected override void InitRenderer()
        {
            BeanFactory.GetBean<Render.PlayerSoundEffect>();
        }

        protected override void InitUI()
        {
            BeanFactory.GetBean<UI.DictUI>();
            BeanFactory.GetBean<UI.ImgQuestionPane>();
            BeanFactory.GetBean<UI.GameAnswerPane>();
            BeanFactory.GetBean<UI.GameExplainPane>();
        }
    }
}
