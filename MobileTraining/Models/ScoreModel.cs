/*
 * Holds one run's level, score, challenge and start time, and converts it to and from the
 * semicolon-separated text kept in Settings.
 */
using System;

namespace MobileTraining.Models
{
    public class ScoreModel
    {
        public int Level { get; private set; }
        public int Score { get; private set; }
        public int Challenge { get; private set; }
        public DateTime Started { get; private set; }

        public ScoreModel(int p_level, int p_score, int p_challenge, DateTime p_started) {
            Level = p_level;
            Score = p_score;
            Challenge = p_challenge;
            Started = p_started;
        }

        public static ScoreModel Deserialize(String p_stringFormat) {
            try
            {
                // Expects "level;score;challenge;epochMilliseconds"; a missing field or a bad
                // number is caught and returns null, which callers skip.
                var split = p_stringFormat.Split(';');
                int level = Int32.Parse(split[0]);
                int score = Int32.Parse(split[1]);
                int challenge = Int32.Parse(split[2]);
                DateTime started = (new DateTime(1970, 1, 1, 0, 0, 0)).AddMilliseconds(Int64.Parse(split[3]));

                return new ScoreModel(level, score, challenge, started.ToLocalTime());
            }
            catch (Exception) {
                return null;
            }
        }

        public string Serialize() {
            // Started holds local time, so DateTimeOffset takes the local offset and the result is
            // UTC milliseconds again, the same number Deserialize read.
            return $"{Level};{Score};{Challenge};{new DateTimeOffset(Started).ToUnixTimeMilliseconds()}";
        }

        public void Update(int p_score, int p_challenge) {
            Score = p_score;
            Challenge = p_challenge;
        }
    }
}
