/*
 * Sets up the explanation-text dictionary scene. NoteLevelManager is registered as LevelManager.
 * Then the analytics, audio and DictManager beans, DictUI and the note question, answer and detail
 * panes are requested.
 */
using Game.Logic;
using Game.Scene;
using Idiom.Logic;

namespace Idiom.Scene
{
    public class NoteDictScene : SceneSupport
    {
        protected override void InitLogic()
        {
            // Registered before NoteQuestionPane is requested, since its constructor reads
            // LevelManager.
            BeanFactory.AddBean(typeof(LevelManager), new NoteLevelManager());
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
            BeanFactory.GetBean<UI.NoteQuestionPane>();
            BeanFactory.GetBean<UI.GameAnswerPane>();
            BeanFactory.GetBean<UI.GameDetailPane>();
        }
    }
}
