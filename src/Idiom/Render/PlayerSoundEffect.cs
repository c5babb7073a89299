/*
 * Plays short sound effects for right answers, wrong answers and input changes. The three clips
 * are loaded once in the static constructor and shared by all instances. Each instance looks up
 * the AudioSource on the GameController object and subscribes one handler per event. PlayOneShot
 * lets a new effect overlap one still playing instead of cutting it off.
 */
using Game.Domain;
using Game.Logic;
using UnityEngine;

namespace Idiom.Render
{
    public class PlayerSoundEffect
    {
        private static readonly AudioClip rightAudio;
        private static readonly AudioClip wrongAudio;
        private static readonly AudioClip inputAudio;
        AudioSource audioSource;

        static PlayerSoundEffect()
        {
            rightAudio = Game.Util.ResourceLoader.Load<AudioClip>("Audio/right");
            wrongAudio = Game.Util.ResourceLoader.Load<AudioClip>("Audio/wrong");
            inputAudio = Game.Util.ResourceLoader.Load<AudioClip>("Audio/input");
        }

        private GameEventManager gameEventManager;
        public PlayerSoundEffect()
        {
            // The AudioSource is looked up before the listeners are added, so no handler can run
            // while it is unset.
            InitObjs();
            gameEventManager = BeanFactory.GetBean<GameEventManager>();
            gameEventManager.AddListener(Domain.IdiomGameEvent.ANSWER_RIGHT, OnRight);
            gameEventManager.AddListener(Domain.IdiomGameEvent.ANSWER_WRONG, OnWrong);
            gameEventManager.AddListener(Domain.IdiomGameEvent.INPUT_CHANGE, OnInput);
        }

        private void InitObjs()
        {
            audioSource = GameObject.Find("GameController").GetComponent<AudioSource>();
        }

        private void OnRight(GameEvent gameEvent)
        {
            audioSource.PlayOneShot(rightAudio);
        }

        private void OnWrong(GameEvent gameEvent)
        {
            audioSource.PlayOneShot(wrongAudio);
        }

        private void OnInput(GameEvent gameEvent)
        {
            audioSource.PlayOneShot(inputAudio);
        }
    }
}
