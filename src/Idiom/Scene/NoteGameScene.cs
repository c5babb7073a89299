/*
 * Sets up the game where the player answers from an explanation text. NoteLevelManager becomes the
 * LevelManager bean, followed by the audio, analytics and ad managers, the sound effects and the
 * game panes.
 */
using Game.Logic;
using Game.Scene;
using Idiom.Logic;
using UnityEngine;


namespace Idiom.Scene
{
    public class NoteGameScene :SceneSupport
    {
        protected override void InitLogic()
        {
            // Registered first because NoteQuestionPane reads the current level's explain text
            // from whichever LevelManager BeanFactory returns.
            BeanFactory.AddBean(typeof(LevelManager), new NoteLevelManager());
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
            BeanFactory.GetBean<UI.NoteQuestionPane>();
            BeanFactory.GetBean<UI.GameInputPane>();
            BeanFactory.GetBean<UI.GameAnswerPane>();
            BeanFactory.GetBean<UI.GameAvatarPane>();
            BeanFactory.GetBean<UI.GameDetailPane>();
        }
    }
}
