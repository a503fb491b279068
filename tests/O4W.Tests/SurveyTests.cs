using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dml;
using Xunit;

namespace O4W.Tests
{
    public class SurveyTests
    {
        /// <summary>
        /// With fewer survey points than stations, the pipes still reach the full survey's depth at each kept
        /// station (kept: 0, 800, 1400, 2000 m MD); each pipe is straight, so its X follows from its length.
        /// </summary>
        [Fact]
        public void SimplifiedSurveyKeepsThePipesOnTheWellPath()
        {
            using (var host = new TestHost())
            {
                var survey = host.Manager.Case.Well.Survey;
                survey.SurveySection.Clear();
                foreach (var s in new[] { new[] { 0.0, 0, 0 }, new[] { 400.0, 0, 0 }, new[] { 800.0, 20, 40 }, new[] { 1100.0, 21, 40 }, new[] { 1400.0, 22, 40 }, new[] { 2000.0, 50, 60 } })
                {
                    survey.SurveySection.Add(new SurveySection { Md = s[0], Inclination = s[1], Azimuth = s[2] });
                }
                host.Manager.Case.Operation.MaxSurveyPoints = 4;

                host.Manager.OlgaModelGenerator.Apply(false);

                var model = File.ReadAllText(host.Callback.ModelFile);
                var ends = Regex.Matches(model, @"XEND=(\S+) m, YEND=(\S+) m").Cast<Match>()
                    .Select(m => string.Format(CultureInfo.InvariantCulture, "{0:F2} {1:F2}",
                        double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
                    .ToList();
                Assert.Contains("113.37 -791.93", ends);
                Assert.Contains("328.47 -1352.05", ends);
                Assert.Contains("YSTART=-1834.13", Regex.Replace(model, @"YSTART=(-?\d+\.\d\d)\d*", "YSTART=$1"));
            }
        }
    }
}
