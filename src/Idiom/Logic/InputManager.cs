/*
 * Tracks the four answer slots and the candidate characters the player taps for the current level.
 * Candidates come from the level's comma-separated confound string, and the answer slots start
 * from its prefilled characters. A tap moves a candidate into the first empty answer slot, and
 * removing a character moves it back into the first empty candidate slot. Each change broadcasts
 * INPUT_CHANGE, and each input sends the assembled answer to the level manager. On LEVEL_CHANGE
 * both arrays are rebuilt.
 */
using UnityEngine;
using Idiom.Domain;
using Game.Logic;
using System;

namespace Idiom.Logic
{
    public class InputManager
    {
        private string[] answerChars;
        private string[] inputChars;

        private LevelManager levelManager;
        private GameEventManager gameEventManager;

        public InputManager()
        {
            // These four slots are reused across levels. FillAnswer overwrites them rather than
            // reallocating.
            this.answerChars = new string[4];
            this.levelManager = BeanFactory.GetBean<LevelManager>();
            this.gameEventManager = BeanFactory.GetBean<GameEventManager>();
            // The listener is registered before the first reset, so each later level switch
            // rebuilds the slots.
            this.gameEventManager.AddListener(IdiomGameEvent.LEVEL_CHANGE, ResetChars);
            this.ResetChars();
        }

        private void ResetChars(Game.Domain.GameEvent gameEvent = null)
        {
            LevelInfo level = levelManager.GetCurrentLevel();
            inputChars = level.confound.Split(new char[]{','});
            // A level already won shows its full answer. Otherwise only the prefilled characters
            // appear.
            FillAnswer(levelManager.IsWin() ? level.answer : null);
            gameEventManager.Broadcast(IdiomGameEvent.INPUT_CHANGE, null);
        }

        public string[] GetInputChars()
        {
            return inputChars;
        }

        public string[] GetAnswerChars()
        {
            return answerChars;
        }

        public void Input(int index)
        {
            Debug.Log("input : " + index);
            if (levelManager.IsWin()) return;
			string inputChar = inputChars[index];
			if (inputChar == null) return;
			// If every answer slot is full, the tap does nothing and the candidate stays.
			if(!FillTo(inputChar, answerChars)) return;
			inputChars[index] = null;
            gameEventManager.Broadcast(IdiomGameEvent.INPUT_CHANGE, null);
			levelManager.CheckAnswer(GetAnswer());
        }

        public void Tips()
        {
            if (levelManager.IsWin()) return;
            Debug.Log("tips");
            LevelInfo level = levelManager.GetCurrentLevel();
            // Candidates are rebuilt and the full answer is filled, then checked, so using a tip
            // passes the level.
            inputChars = level.confound.Split(new char[]{','});
			FillAnswer(level.answer);
            gameEventManager.Broadcast(IdiomGameEvent.INPUT_CHANGE, null);
			levelManager.CheckAnswer(level.answer);
        }

        public void FillAnswer(string word = null, bool dispatchChangeEvent = false)
        {
            String[] prefilled = levelManager.GetCurrentLevel().prefilled;
            for (int i = 0; i < answerChars.Length; i++)
            {
                // Slots start from the prefilled characters, or all empty when the level has none.
                // A given word then overwrites one slot per character from the left.
                answerChars[i] = prefilled == null ? null : prefilled[i];
            }
            if (word == null) return;

			char[] wordChars = word.ToCharArray();
			for (int i = 0; i < wordChars.Length; i++)
			{
				String c = wordChars[i].ToString();
				answerChars[i] = c;
			}

            if (dispatchChangeEvent) gameEventManager.Broadcast(IdiomGameEvent.INPUT_CHANGE, null);
        }

        public bool IsAnchor(int index)
        {
            LevelInfo level = levelManager.GetCurrentLevel();
            // Only the first occurrence of the anchor character in the answer counts.
            return level.anchor != null && level.answer.IndexOf(level.anchor) == index;
        }

        private string GetAnswer()
        {
            // Null slots add nothing to the concatenation. With any slot empty, the string is
            // shorter than the answer, and CheckAnswer ignores it.
            string answer = "";
            for (int i = 0; i < answerChars.Length; i++) {
                if (answerChars != null) answer += answerChars[i];
            }

            return answer;
        }

        public void Remove(int index)
        {
            Debug.Log("remove : " + index);
            if (levelManager.IsWin()) return;
			string answerChar = answerChars[index];
			if (answerChar == null) return;
            // Prefilled characters are fixed and can't be sent back to the candidates.
            if (IsPrefilled(index)) return;
			// The character returns to the first empty candidate slot, which may not be the slot
			// it came from.
			if(!FillTo(answerChar, inputChars)) return;
			answerChars[index] = null;
            gameEventManager.Broadcast(IdiomGameEvent.INPUT_CHANGE, null);
        }

        public bool IsPrefilled(int index)
        {
            LevelInfo level = levelManager.GetCurrentLevel();
            if (level.prefilled == null) return false;
            return level.prefilled[index] != null;
        }

		/// <summary>
		/// Writes value into the first null entry and reports whether one was found.
		/// </summary>
		private bool FillTo(string value, string[] target)
		{
			for (int i = 0; i < target.Length; i++) {
				if (target[i] == null) {
					target[i] = value;
					return true;
				}
			}
			return false;
		}

    }
}
