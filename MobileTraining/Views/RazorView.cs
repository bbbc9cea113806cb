/*
 * Builds the training page's HTML as one raw string: a level select, challenge and score inputs,
 * two buttons and a board with three level labels. Saving a score navigates to a
 * valmenia:put_score URL that carries the three fields and the round's start time in milliseconds,
 * and loading the page navigates to valmenia:scores. The host answers by running update_scores,
 * which removes every .score div and adds one absolutely placed div for each entry, using its X,
 * Y, W and S.
 */
using System.Globalization;
using MobileTraining.Models;

namespace MobileTraining.Views
{
    /// <summary>
    /// The training page, written out in place of the Razor template that once generated it: the
    /// fields that report a round through a "valmenia:put_score" link, and a board on which
    /// update_scores lists each level's scores.
    /// </summary>
    public class RazorView
    {
        /// <summary>
        /// Must be set before GenerateString is called. Only Zoom is read from it.
        /// </summary>
        public MainModel Model { get; set; }

        public string GenerateString()
        {
            // The $$ raw string makes interpolation take double braces, so the script's and the
            // style's single braces stay literal. Zoom is formatted with the invariant culture so
            // that a comma decimal separator cannot break the viewport's initial-scale.
            return $$"""
                <!DOCTYPE html>
                <html><head><meta charset="utf-8">
                <meta name="viewport" content="width=device-width, initial-scale={{Model.Zoom.ToString(CultureInfo.InvariantCulture)}}">
                <style>#board{position:relative;height:500px}#board div{position:absolute}</style>
                <script>
                var started = Date.now();
                function update_scores(list) {
                    var board = document.getElementById('board');
                    board.querySelectorAll('.score').forEach(function (e) { e.remove(); });
                    list.forEach(function (s) {
                        var e = document.createElement('div');
                        e.className = 'score';
                        e.style.left = s.X + 'px'; e.style.top = s.Y + 'px'; e.style.width = s.W + 'px';
                        e.textContent = s.S;
                        board.appendChild(e);
                    });
                }
                function save_score() {
                    location.href = 'valmenia:put_score?level=' + level.value + '&challenge=' + challenge.value +
                        '&score=' + score.value + '&started=' + started;
                }
                window.onload = function () { location.href = 'valmenia:scores'; };
                </script></head>
                <body>
                <select id="level"><option>1</option><option>2</option><option>3</option></select>
                <input id="challenge" type="number" placeholder="Challenge">
                <input id="score" type="number" placeholder="Score">
                <button onclick="save_score()">Save score</button>
                <button onclick="started = Date.now()">New round</button>
                <div id="board">
                <div style="left:50px;top:270px">Level 1</div><div style="left:150px;top:270px">Level 2</div><div style="left:250px;top:270px">Level 3</div>
                </div>
                </body></html>
                """;
        }
    }
}
