/*
 * These tests run MainActivity end to end. Start runs OnCreate and takes the layout's WebView.
 * Report sends a put_score link to the view's client and returns the URL it loaded, a javascript
 * call to update_scores. Capture collects what the code writes to the console. Between them, the
 * tests check the page, storage, sorting and limits, rejection and logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Webkit;
using DalmeTia.Radio.Logging;
using MobileTraining.Models;
using Xunit;

// The tests share the preferences file and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileTraining.Tests
{
    public class MainActivityTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so this empties and saves the stored scores
        /// before every test. Otherwise scores from one test would show up on the next test's
        /// board.
        /// </summary>
        public MainActivityTests()
        {
            Settings.Default.Scores = new List<string>();
            Settings.Default.Save();
        }

        static WebView Start()
        {
            var activity = new MainActivity();
            new Instrumentation().CallActivityOnCreate(activity, null);
            return activity.FindViewById<WebView>(Resource.Id.webView);
        }

        /// <summary>
        /// Ignores whether the client took the link. The caller reads only the Url that the client
        /// set.
        /// </summary>
        static string Report(WebView p_view, string p_query)
        {
            p_view.WebViewClient.ShouldOverrideUrlLoading(p_view, "valmenia:put_score?" + p_query);
            return p_view.Url;
        }

        static string Capture(Action p_action)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            p_action();
            return output.ToString();
        }

        [Fact]
        public void StartLoadsThePageIntoTheLayoutsWebView()
        {
            var view = Start();

            Assert.True(view.Settings.JavaScriptEnabled);
            Assert.Equal("file:///android_asset/", view.Url);
            Assert.Contains("function update_scores(list)", view.Data);
        }

        [Fact]
        public void PutScoreLinkPushesTheScoreIntoItsLevelsColumn()
        {
            var view = Start();

            Assert.True(view.WebViewClient.ShouldOverrideUrlLoading(view, "valmenia:put_score?level=2&challenge=1&score=120&started=1000"));
            // Level 2 maps to X 150, under the page's "Level 2" label, and its first row sits at Y
            // 300.
            Assert.Equal("javascript: update_scores([ { X: 150, Y: 300, W: 100, S: '120 pts' } ]);", view.Url);
            // Links that are not valmenia links are left for the view to load.
            Assert.False(view.WebViewClient.ShouldOverrideUrlLoading(view, "http://localhost/"));
        }

        [Fact]
        public void ScoresSurviveARestart()
        {
            var pushed = Report(Start(), "level=3&challenge=2&score=130&started=1700000000000");

            Assert.Equal(pushed, "javascript: " + string.Join(" ", new MainModel().GetJavascriptScores()));
        }

        [Fact]
        public void InfoAndWarnWriteTimeTagAndFormattedArguments()
        {
            var log = Capture(() => Logger.GetInstance().Info("{0} of {1}", 3, "level"));

            Assert.Matches(@"^\d\d \d\d:\d\d:\d\d INF 3 of level\r?\n$", log);
            Assert.Matches(@"^\d\d \d\d:\d\d:\d\d WRN 4 of level\r?\n$", Capture(() => Logger.GetInstance().Warn("{0} of {1}", 4, "level")));
        }

        [Fact]
        public void LevelKeepsOneScoreARoundSortedAndAtMostNine()
        {
            var view = Start();
            // Both reports share started=1, so the round keeps only the score 5. The loop then
            // adds rounds 10 through 90, giving ten scores. The list is ascending with at most
            // nine kept, so 90 drops and the ninth row, at Y 300 + 8 × 20 = 460, shows 80.
            Report(view, "level=1&challenge=1&score=1&started=1");
            Report(view, "level=1&challenge=1&score=5&started=1");
            for (int i = 9; i >= 1; i--)
            {
                Report(view, $"level=1&challenge=1&score={i * 10}&started={i + 1}");
            }

            Assert.StartsWith("javascript: update_scores([ { X: 50, Y: 300, W: 100, S: '5 pts' }, { X: 50, Y: 320, W: 100, S: '10 pts' },", view.Url);
            Assert.EndsWith("{ X: 50, Y: 460, W: 100, S: '80 pts' } ]);", view.Url);
            Assert.DoesNotContain("'1 pts'", view.Url);
        }

        [Fact]
        public void RejectedReportsStoreNothingAndOtherLevelsAreNotSent()
        {
            var view = Start();

            // An empty score is logged as an error and not stored.
            Assert.Contains("Put score error!", Capture(() => Report(view, "level=1&challenge=1&score=&started=1")));
            Assert.Equal("javascript: update_scores([ ]);", view.Url);
            // A zero score is not stored either, going by the final check.
            Report(view, "level=1&challenge=1&score=0&started=2");
            // Level 4 is stored but has no column, so the list sent is still empty.
            Assert.Equal("javascript: update_scores([ ]);", Report(view, "level=4&challenge=1&score=120&started=3"));
            Settings.Default.Load();
            // The stored form is level;score;challenge;started.
            Assert.Equal(new[] { "4;120;1;3" }, Settings.Default.Scores);
        }

        [Fact]
        public void ScoreModelKeepsItsFieldsAndRejectsBadStrings()
        {
            var started = new DateTime(2023, 11, 14, 22, 13, 20, 5, DateTimeKind.Local);
            var score = ScoreModel.Deserialize(new ScoreModel(2, 150, 3, started).Serialize());

            // A non-numeric score makes Deserialize give null.
            Assert.Null(ScoreModel.Deserialize("1;x;2;3"));
            Assert.Equal((2, 150, 3, started), (score.Level, score.Score, score.Challenge, score.Started));
        }
    }
}
