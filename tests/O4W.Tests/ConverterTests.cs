/*
 * Tests that generate model commands from a well case and check the flow path geometry, where
 * equipment lands along it, the units written and the reservoir contact. BoundaryDepths rebuilds
 * the measured depth of every section boundary from the generated segment lengths, so equipment
 * positions in the commands can be compared in metres with the depths set in the case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dml;
using OLGACustomProperty;
using OLGACustomProperty.Command;
using Xunit;

namespace O4W.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Metres per foot, used to turn lengths from oil field units back into metres.
        /// </summary>
        private const double Foot = 0.3048;

        private static double Number(string value)
        {
            // InvariantCulture reads the decimal point as the commands write it, whatever the
            // machine's culture.
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The measured depth of each section boundary of the tubing flow path, keyed by pipe
        /// label and boundary index; the flow path runs from the tubing bottom up.
        /// </summary>
        private static Dictionary<string, double[]> BoundaryDepths(Commands commands, string flowpathTag, double bottomMd, double toMetre)
        {
            var result = new Dictionary<string, double[]>();
            // Each segment length, converted to metres, is subtracted in turn from the depth
            // above. For example, bottom 1750 with segments of 1000 ft and 2000 ft gives
            // boundaries at 1750, 1445.2 and 835.6.
            var md = bottomMd;
            foreach (var pipe in commands.Items.Where(i => i.Kind == CommandKind.AddKeyword && i.Type == "PIPE" && i.ParentTag == flowpathTag))
            {
                var sections = TestModel.KeyOf(commands, pipe.Tag, "LSEGMENT").Values.Select(v => Number(v) * toMetre).ToList();
                var depths = new double[sections.Count + 1];
                depths[0] = md;
                for (var k = 0; k < sections.Count; k++)
                    depths[k + 1] = depths[k] - sections[k];
                // The next pipe starts where this one ended, so the pipes must come in flow path
                // order.
                md = depths[sections.Count];
                // Keys are pipe labels, so a repeated label would overwrite the earlier pipe's
                // depths.
                result[TestModel.ValueOf(commands, pipe.Tag, "LABEL")] = depths;
            }
            return result;
        }

        [Fact]
        public void WellCaseBecomesFlowPathWithPipesEquipmentAndReservoirContactInClientUnits()
        {
            using (var host = new TestHost())
            {
                // With oil field units the generated lengths are in feet, which the later
                // conversions with Foot rely on.
                host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
                var equipment = host.Manager.Case.Well.Equipment.ProductionEquipment;
                var valve = new Valve { Name = "V1", Depth = 1000, InnerDiameter = 0.05 };
                valve.Opening.Add(new TimeProperty { Property = 0, Value = 1 });
                equipment.Add(valve);
                var source = new SourceInflow { Name = "S1", Depth = 1500 };
                source.SourceInflowTimeSeries.Add(new SourceInflowTimeSection { Time = 0 });
                equipment.Add(source);

                var commands = TestModel.Generate(host);

                var tubing = TestModel.TagsOf(commands, "FLOWPATH").Single(t => TestModel.ValueOf(commands, t, "LABEL") == "Well1_Tubing");
                // 1750 is taken as the tubing bottom in metres; the last boundary reaching 0 shows
                // that the segments add up to the full length.
                var boundaries = BoundaryDepths(commands, tubing, 1750, Foot);
                Assert.Equal(0, boundaries.Values.Last().Last(), 6);
                Assert.Equal("ft", TestModel.KeyOf(commands, TestModel.TagsOf(commands, "PIPE")[0], "XEND").Unit);

                var valveTag = TestModel.TagsOf(commands, "VALVE").Single();
                var valvePipe = boundaries[TestModel.ValueOf(commands, valveTag, "PIPE")];
                // SECTIONBOUNDARY counts from 1, so one is subtracted to index the depth array;
                // the valve must sit at 1000 m to six decimals.
                Assert.Equal(1000, valvePipe[int.Parse(TestModel.ValueOf(commands, valveTag, "SECTIONBOUNDARY")) - 1], 6);

                var sourceTag = TestModel.TagsOf(commands, "SOURCE").Single();
                // The source's pipe label holds its span in feet, and the source depth in feet
                // must fall inside it, with 0.01 of slack for rounding.
                var range = Regex.Match(TestModel.ValueOf(commands, sourceTag, "PIPE"), @"From([\d.]+)ft_To([\d.]+)ft");
                Assert.InRange(1500 / Foot, Number(range.Groups[1].Value) - 0.01, Number(range.Groups[2].Value) + 0.01);

                var contact = TestModel.TagsOf(commands, "RESERVOIRCONTACT").Single();
                Assert.Equal("Well1_Reservoir", TestModel.ValueOf(commands, contact, "LABEL"));
            }
        }

        [Fact]
        public void EquipmentBelowTotalDepthIsReportedNotPlaced()
        {
            // Console output is sent to a writer to capture the report, and finally restores it
            // even if the assert fails.
            var output = Console.Out;
            var printed = new StringWriter();
            using (var host = new TestHost())
            {
                host.Manager.Case.Well.Equipment.ProductionEquipment.Add(new Valve { Name = "Deep", Depth = 2500, InnerDiameter = 0.05 });
                Console.SetOut(printed);
                try
                {
                    // A valve at 2500, below the well's total depth, must produce no VALVE
                    // keyword.
                    Assert.Empty(TestModel.TagsOf(TestModel.Generate(host), "VALVE"));
                }
                finally
                {
                    Console.SetOut(output);
                }
            }
            // The host stand-in prints each report it gets.
            Assert.Matches(new Regex("^Report .*below the total depth", RegexOptions.Multiline), printed.ToString());
        }
    }
}
