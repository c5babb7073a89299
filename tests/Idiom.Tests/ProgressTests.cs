/*
 * Tests for player progress: paging the dictionary of passed idioms, rank titles on both level
 * ladders, the rank-up popup with its ad, the all-passed pane, mission logging and background
 * music. Each test opens a game mode, wins levels, runs scripted clicks and waits, then checks the
 * scene, label text, which panes are shown and the shared log. The log builds up over a whole
 * test, so each count includes every earlier event.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Idiom.Logic;
using Xunit;

namespace Idiom.Tests
{
    public class ProgressTests : GameTest
    {
        [Fact]
        public void DictionaryPagesThroughPassedIdiomsAndRemembersWhereItWas()
        {
            OpenMode("ImgGameButton");
            PassLevels(1);
            // Clicking the avatar button wins the current level, so two levels are passed and the
            // dictionary shows 1/2.
            Run("click Canvas/AvatarPane/Button");
            IList<int> passed = Levels().GetPassedLevels();
            Run("click Canvas/ControlPane/DictButton");
            Assert.Equal("ImgDict", Scene());
            Assert.Equal("1/2", Text("Canvas/LevelLabel"));
            Assert.Equal(Levels().GetLevelById(passed[0]).answer.Substring(0, 1), Text("Canvas/AnswerPane/Chars/0/Text"));
            Assert.Equal(Levels().GetLevelById(passed[0]).explain, Text("Canvas/ExplainPane/Text"));

            // Prev on the first entry does nothing: paging stops at 1 and does not wrap.
            Run("click Canvas/ControlPane/PrevButton");
            Assert.Equal("1/2", Text("Canvas/LevelLabel"));
            // Two Next clicks still end on 2/2, so paging also stops at the last passed level,
            // which becomes the current level.
            Run("click Canvas/ControlPane/NextButton", "click Canvas/ControlPane/NextButton");
            Assert.Equal("2/2", Text("Canvas/LevelLabel"));
            Assert.Equal(passed[1], Levels().GetCurrentLevel().id);

            // Leaving and reopening the dictionary keeps the last position, 2/2.
            Run("click Canvas/ControlPane/ReturnButton");
            Assert.Equal("ImgGame", Scene());
            Run("click Canvas/ControlPane/DictButton");
            Assert.Equal("2/2", Text("Canvas/LevelLabel"));
        }

        /// <summary>
        /// Each row sits on a tier edge. For example, 29 to 30 moves the chain ladder from 初级3 to
        /// 中级1 while the picture ladder stays at 小学4年级.
        /// </summary>
        [Theory]
        [InlineData(0, "小学1年级", "初级1")]
        [InlineData(29, "小学4年级", "初级3")]
        [InlineData(30, "小学4年级", "中级1")]
        [InlineData(47, "小学6年级", "中级2")]
        [InlineData(48, "初中1年级", "中级2")]
        [InlineData(60, "初中2年级", "高级1")]
        [InlineData(78, "高中1年级", "高级2")]
        [InlineData(90, "高中2年级", "终级")]
        [InlineData(114, "大学1年级", "终级")]
        [InlineData(194, "硕士1年级", "终级")]
        [InlineData(269, "博士1年级", "终级")]
        [InlineData(389, "研究员1级", "终级")]
        [InlineData(429, "研究员2级", "终级")]
        public void RanksChangeAtTheTierEdgesOfBothLadders(int passed, string picture, string chain)
        {
            // Fresh managers are used, so the title depends only on the passed count given.
            Assert.Equal(picture, new ImgLevelManager().GetAchievement(passed));
            Assert.Equal(chain, new ChainLevelManager().GetAchievement(passed));
        }

        [Fact]
        public void TheRankUpPopupAndAnAdComeOnlyWhenTheTitleChanges()
        {
            OpenMode("ImgGameButton");
            PassLevels(7);
            // Passing seven levels brings no popup and no interstitial.
            Run("wait 1.5");
            Assert.DoesNotContain("interstitial shown", log.ToString());
            Assert.False(Shown("Canvas/AchievemanetChangePane"));

            // The next win changes the title to 小学2年级, which shows the popup and exactly one
            // interstitial.
            Run("click Canvas/AvatarPane/Button", "wait 1.5");
            Assert.True(Shown("Canvas/AchievemanetChangePane"));
            Assert.Contains("小学2年级", Text("Canvas/AchievemanetChangePane/Text"));
            Assert.Single(Regex.Matches(log.ToString(), "interstitial shown"));
            Run("click Canvas/AchievemanetChangePane/Button");
            Assert.False(Shown("Canvas/AchievemanetChangePane"));

            // A further win keeps the same title, so there is no popup and the ad count stays at
            // one.
            PassLevels(1);
            Run("click Canvas/AvatarPane/Button", "wait 1.5");
            Assert.False(Shown("Canvas/AchievemanetChangePane"));
            Assert.Single(Regex.Matches(log.ToString(), "interstitial shown"));
        }

        [Fact]
        public void PassingEveryLevelShowsTheAllPassedPaneWhoseButtonStartsOver()
        {
            OpenMode("ImgGameButton");
            PassLevels(99);
            Assert.False(Shown("Canvas/PassAllPane"));
            // 99 passes are not enough; this click wins the last of the 100 levels.
            Run("click Canvas/AvatarPane/Button");
            Assert.True(Shown("Canvas/PassAllPane"));

            // Starting over clears the win state and goes back to level 1/100.
            Run("click Canvas/PassAllPane/Button");
            Assert.False(Shown("Canvas/PassAllPane"));
            Assert.False(Levels().IsWin());
            Assert.Equal("1/100", Text("Canvas/LevelLabel"));
        }

        [Fact]
        public void AMissionBeginsForEachLevelAndCompletesOnItsWin()
        {
            OpenMode("ImgGameButton");
            // A mission begins as soon as the mode opens, and it completes only after the win.
            Assert.Contains("mission begin : img_0", log.ToString());
            Assert.DoesNotContain("mission completed", log.ToString());
            Run("click Canvas/AvatarPane/Button");
            Assert.Contains("mission completed : img_0", log.ToString());
            Run("click Canvas/ControlPane/NextButton");
            Assert.Contains("mission begin : img_1", log.ToString());
        }

        [Fact]
        public void BackgroundMusicStartsWhenALevelStarts()
        {
            OpenMode("NoteGameButton");
            // The music on GameController is stopped before the bg clip plays, with any number of
            // log lines between.
            Assert.Matches("audio stop : GameController\\n(.*\\n)*audio play : GameController, clip=bg", log.ToString());
            PassLevels(1);
            // Each new level plays bg again, and the count covers both starts.
            Assert.Equal(2, Regex.Matches(log.ToString(), "audio play : GameController, clip=bg").Count);
        }
    }
}
