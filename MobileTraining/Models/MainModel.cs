/*
 * Keeps the training scores in memory, grouped by level and sorted by ascending score, and mirrors
 * them to Settings. The constructor rebuilds the groups from Settings.Default, which it loads
 * first. PutScore parses a reported run, merges it into its level, trims the level and rewrites
 * the whole stored list. GetJavascriptScores turns the groups into a script call the page runs.
 * Storage holds one flat list of serialized entries, so the grouping by level exists only in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace MobileTraining.Models
{
    public class MainModel
    {
        public float Zoom { get; set; }
        DalmeTia.Radio.Logging.Logger m_logger = DalmeTia.Radio.Logging.Logger.GetInstance();
        /// <summary>
        /// Maps a level number to its score list; each list is kept sorted ascending by Score.
        /// </summary>
        Dictionary<int, List<ScoreModel>> m_scores = new Dictionary<int, List<ScoreModel>>();

        public MainModel()
        {
            Settings.Default.Load();

            foreach (var score in Settings.Default.Scores)
            {
                // Entries that fail to parse come back null and are skipped.
                var scoreModel = ScoreModel.Deserialize(score);

                if (scoreModel !=null)
                {
                    if (m_scores.ContainsKey(scoreModel.Level))
                    {
                        m_scores[scoreModel.Level].Add(scoreModel);
                    }
                    else {
                        m_scores.Add(scoreModel.Level, new List<ScoreModel>(new[] { scoreModel }));
                    }
                }
            }

            // Stored entries come from a string set that keeps no order, so each level is sorted
            // here.
            foreach (var key in m_scores.Keys)
            {
                var sorted = m_scores[key].OrderBy(o => o.Score).ToList();
                m_scores[key].Clear();
                m_scores[key].AddRange(sorted);
            }
        }

        public void PutScore(NameValueCollection p_parameters) {
            try
            {
                // A missing or non-numeric parameter makes Parse throw before anything changes,
                // and the catch only logs it, so a bad report leaves scores and storage as they
                // were. Scores of zero or less are ignored.
                var score = Int32.Parse(p_parameters["score"]);

                if (score > 0)
                {
                    var level = Int32.Parse(p_parameters["level"]);
                    var chal = Int32.Parse(p_parameters["challenge"]);
                    var ms = Int64.Parse(p_parameters["started"]);

                    // started counts milliseconds since the Unix epoch; ToLocalTime treats the
                    // Unspecified DateTime as UTC, so 1000 becomes 00:00:01 UTC in local time, the
                    // same way ScoreModel.Deserialize reads stored entries.
                    DateTime started = (new DateTime(1970, 1, 1, 0, 0, 0)).AddMilliseconds(ms).ToLocalTime();

                    var scoreModel = new ScoreModel(level, score, chal, started);

                    if (m_scores.ContainsKey(level))
                    {
                        // A run is matched by its start time, so a second report for the same run
                        // replaces its score and challenge instead of adding a row.
                        var existing = m_scores[level].FirstOrDefault(s => s.Started == started);

                        if (existing != null)
                        {
                            existing.Update(scoreModel.Score, scoreModel.Challenge);
                        }
                        else
                        {
                            m_scores[level].Add(scoreModel);
                        }
                    }
                    else
                    {
                        m_scores.Add(level, new List<ScoreModel>(new[] { scoreModel }));
                    }

                    //sort
                    var sorted = m_scores[scoreModel.Level].OrderBy(o => o.Score).ToList();
                    m_scores[level].Clear();
                    m_scores[level].AddRange(sorted);

                    // Removes entries from the end of the ascending order until fewer than ten
                    // remain, so a level keeps at most nine, dropping its highest scores.
                    while (m_scores[level].Count >= 10)
                    {
                        m_scores[level].Remove(m_scores[level].LastOrDefault());
                    }

                    //save
                    Settings.Default.Scores.Clear();
                    Settings.Default.Scores.AddRange(m_scores.Values.SelectMany(s => s).Select(v => v.Serialize()));
                    Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Put score error!", ex);
            }
        }

        public List<string> GetJavascriptScores() {
            List<string> res = new List<string>();

            res.Add("update_scores([");

            // Each level gets one column: level 1 at x 50, level 2 at 150, level 3 at 250. Rows
            // start at y 300 and step down by 20 for positive scores only; levels outside 1 to 3
            // are never sent.
            int x = 50;
            int y = 300;
            int w = 100;

            for (int i = 1; i <= 3; i++)
            {
                y = 300;

                if (m_scores.ContainsKey(i))
                {
                    var scores = m_scores[i];

                    for (int j = 0; j < scores.Count; j++)
                    {
                        if (scores[j].Score > 0)
                        {
                            res.Add("{ X: " + x.ToString() + ", Y: " + y.ToString() + ", W: " + w.ToString() + ", S: '" + scores[j].Score.ToString() + " pts' },");
                            y += 20;
                        }
                    }
                }

                x = 50 + 100 * i;
            }

            // Strips the comma after the last object; with no scores the last entry is the opening
            // "update_scores([", which has no comma, so the joined script is "update_scores([
            // ]);".
            res[res.Count - 1] = res.LastOrDefault().TrimEnd(new[] { ',' });

            res.Add("]);");

            return res;
        }
    }
}
