/*
 * Plays each of the three game modes through the Host by clicking tiles and buttons by their
 * object paths. It then checks what is shown on screen and what was logged. Tiles are found by
 * their shown text through GameTest.Spell, answers come from the current LevelInfo, and PassLevels
 * wins a level with the hint and then clicks Next. Progress is checked across a return to the
 * menu, and in chain mode across a hundred linked levels.
 */
using Idiom.Domain;
using Idiom.Logic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Idiom.Tests
{
    public class GameModeTests : GameTest
    {
        [Fact]
        public void PictureModeTilesFillTheSlotsAndTheRightAnswerWins()
        {
            OpenMode("ImgGameButton");
            LevelInfo level = Levels().GetCurrentLevel();
            // The question image's sprite is named after the level id.
            Assert.Equal(level.id.ToString(), GameObject.Find("Canvas/QuestionPane/Image").GetComponent<Image>().sprite.name);
            // Next and Dict stay hidden until the level is won.
            Assert.False(Shown("Canvas/ControlPane/NextButton"));
            Assert.False(Shown("Canvas/ControlPane/DictButton"));

            Spell(level.answer.Substring(0, 1));
            Assert.Equal(level.answer.Substring(0, 1), Text("Canvas/AnswerPane/Chars/0/Text"));
            // Clicking a filled answer slot takes its character back out, which leaves the slot
            // empty for the full spelling that follows.
            Run("click Canvas/AnswerPane/Chars/0");
            Assert.Equal("", Text("Canvas/AnswerPane/Chars/0/Text"));

            Spell(level.answer);
            Assert.True(Shown("Canvas/ExplainPane"));
            Assert.Equal(level.explain, Text("Canvas/ExplainPane/Text"));
            Assert.Equal("avatar_smiling", GameObject.Find("Canvas/AvatarPane").GetComponent<Image>().sprite.name);
            Assert.True(Shown("Canvas/ControlPane/NextButton"));
            Assert.True(Shown("Canvas/ControlPane/DictButton"));
            Assert.False(Shown("Canvas/InputPane"));
            // The sound is checked through the log, which GameTest captures from the console.
            Assert.Contains("clip=right", log.ToString());
        }

        [Fact]
        public void AWrongFullAnswerPlaysTheWrongSound()
        {
            OpenMode("ImgGameButton");
            string answer = Levels().GetCurrentLevel().answer;
            // The answer is rotated by one character, so ABCD becomes BCDA. Every tile needed is
            // on the board, but the order is wrong.
            Spell(answer.Substring(1) + answer.Substring(0, 1));
            Assert.False(Levels().IsWin());
            Assert.Contains("clip=wrong", log.ToString());
        }

        [Fact]
        public void TheHintSolvesNextOpensAnUnpassedLevelAndProgressIsKept()
        {
            OpenMode("ImgGameButton");
            LevelInfo first = Levels().GetCurrentLevel();
            Run("click Canvas/AvatarPane/Button");
            Assert.True(Levels().IsWin());
            // For a four-character answer, Substring(3) is its last character, which the hint has
            // put into slot 3.
            Assert.Equal(first.answer.Substring(3), Text("Canvas/AnswerPane/Chars/3/Text"));

            Run("click Canvas/ControlPane/NextButton");
            LevelInfo second = Levels().GetCurrentLevel();
            Assert.NotEqual(first.id, second.id);
            Assert.False(Levels().IsWin());
            Assert.Equal("2/100", Text("Canvas/LevelLabel"));

            // After leaving and reopening the mode, the second level and its 2/100 label come
            // back, so the pass was saved.
            Run("click Canvas/ControlPane/ReturnButton");
            Assert.Equal("IntroMenu", Scene());
            Run("click Canvas/ButtonPane/ImgGameButton");
            Assert.Equal(second.id, Levels().GetCurrentLevel().id);
            Assert.Equal("2/100", Text("Canvas/LevelLabel"));
        }

        [Fact]
        public void TextClueModeShowsTheExplanationAndAfterTheWinPinyinAndSource()
        {
            OpenMode("NoteGameButton");
            LevelInfo level = Levels().GetCurrentLevel();
            Assert.Equal(level.explain, Text("Canvas/QuestionPane/Text"));
            Assert.False(Shown("Canvas/DetailPane"));
            Spell(level.answer);
            Assert.True(Shown("Canvas/DetailPane"));
            // After the win the detail text holds the pinyin and the source, on two lines.
            Assert.Contains(level.pinyin + "\n" + level.from, Text("Canvas/DetailPane/CenterPane/Text"));
        }

        [Fact]
        public void ChainModeLinksAHundredLevelsKeepsPrefilledSlotsAndShowsItsHistory()
        {
            OpenMode("ChainGameButton");
            Assert.Equal("1/100", Text("Canvas/LevelLabel"));
            LevelInfo previous = null;
            LevelInfo beforePrevious = null;
            // Each loop step plays one chain level. It checks the link to the level before, clicks
            // a prefilled slot, then passes the level with the hint.
            for (int i = 0; i < 100; i++)
            {
                LevelInfo level = Levels().GetCurrentLevel();
                if (previous != null)
                {
                    Assert.Contains(level.anchor, previous.answer);
                    Assert.Contains(level.anchor, level.answer);
                    // The shared anchor character is flagged in history row 0 at its place in the
                    // previous answer: an anchor at index 2 shows Chars/2/AnchorFlag.
                    int flagged = previous.answer.IndexOf(level.anchor);
                    Assert.True(Shown("Canvas/HistoryPane/0/Chars/" + flagged + "/AnchorFlag"));
                }
                // The loop takes the first slot that is prefilled; clicking it must leave its
                // character in place.
                int prefilled = System.Array.FindIndex(level.prefilled, c => c != null);
                Run("click Canvas/AnswerPane/Chars/" + prefilled);
                Assert.Equal(level.prefilled[prefilled], Text("Canvas/AnswerPane/Chars/" + prefilled + "/Text"));
                // History row 0 holds the previous answer and row 1 the one before it.
                if (beforePrevious != null) Assert.Equal(previous.answer + beforePrevious.answer, HistoryLine(0) + HistoryLine(1));
                PassLevels(1);
                beforePrevious = previous;
                previous = level;
            }
            // After the hundredth pass the label stays at 100/100 and the saved chain progress is
            // empty. Reopening the mode therefore starts the chain again at 1/100.
            Assert.Equal("100/100", Text("Canvas/LevelLabel"));
            Assert.Equal("", PlayerPrefs.GetString("chain_passed_levels"));

            Run("click Canvas/ControlPane/ReturnButton", "click Canvas/ButtonPane/ChainGameButton");
            Assert.Equal("1/100", Text("Canvas/LevelLabel"));
        }

        /// <summary>
        /// Joins the texts of the four character slots in one history row.
        /// </summary>
        private string HistoryLine(int line)
        {
            string chars = "";
            for (int i = 0; i < 4; i++) chars += Text("Canvas/HistoryPane/" + line + "/Chars/" + i + "/Text");
            return chars;
        }
    }
}
