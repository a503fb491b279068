using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Dml;
using OLGACustomProperty.Command;
using Xunit;

namespace O4W.Tests
{
    public class ConverterTests
    {
        private static double Number(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The measured depth of each section boundary of the tubing flow path, keyed by pipe
        /// label and boundary index; the flow path runs from the tubing bottom up.
        /// </summary>
        private static Dictionary<string, double[]> BoundaryDepths(Commands commands, string flowpathTag, double bottomMd, double toMetre)
        {
            var result = new Dictionary<string, double[]>();
            var md = bottomMd;
            foreach (var pipe in commands.Items.Where(i => i.Kind == CommandKind.AddKeyword && i.Type == "PIPE" && i.ParentTag == flowpathTag))
            {
                var sections = TestModel.KeyOf(commands, pipe.Tag, "LSEGMENT").Values.Select(v => Number(v) * toMetre).ToList();
                var depths = new double[sections.Count + 1];
                depths[0] = md;
                for (var k = 0; k < sections.Count; k++)
                    depths[k + 1] = depths[k] - sections[k];
                md = depths[sections.Count];
                result[TestModel.ValueOf(commands, pipe.Tag, "LABEL")] = depths;
            }
            return result;
        }

        [Theory]
        [InlineData("SI", "m", 1.0)]
        [InlineData("OilField", "ft", 0.3048)]
        public void WellCaseBecomesFlowPathWithPipesEquipmentAndReservoirContactInClientUnits(string unitSet, string lengthUnit, double toMetre)
        {
            var dmlCase = TestModel.DefaultCase();
            var valve = new Valve { Name = "V1", Depth = 1000, InnerDiameter = 0.05 };
            valve.Opening.Add(new TimeProperty { Property = 0, Value = 1 });
            dmlCase.Well.Equipment.ProductionEquipment.Add(valve);
            var source = new SourceInflow { Name = "S1", Depth = 1500 };
            source.SourceInflowTimeSeries.Add(new SourceInflowTimeSection { Time = 0 });
            dmlCase.Well.Equipment.ProductionEquipment.Add(source);

            var commands = TestModel.Generate(dmlCase, TestUnits.Create(unitSet));

            var tubing = TestModel.TagsOf(commands, "FLOWPATH").Single(t => TestModel.ValueOf(commands, t, "LABEL") == "Well1_Tubing");
            var boundaries = BoundaryDepths(commands, tubing, 1750, toMetre);
            Assert.Equal(0, boundaries.Values.Last().Last(), 6);
            Assert.Equal(lengthUnit, TestModel.KeyOf(commands, TestModel.TagsOf(commands, "PIPE")[0], "XEND").Unit);

            var valveTag = TestModel.TagsOf(commands, "VALVE").Single();
            var valvePipe = boundaries[TestModel.ValueOf(commands, valveTag, "PIPE")];
            Assert.Equal(1000, valvePipe[int.Parse(TestModel.ValueOf(commands, valveTag, "SECTIONBOUNDARY")) - 1], 6);

            var sourceTag = TestModel.TagsOf(commands, "SOURCE").Single();
            var range = Regex.Match(TestModel.ValueOf(commands, sourceTag, "PIPE"), @"From([\d.]+)" + lengthUnit + @"_To([\d.]+)" + lengthUnit);
            Assert.InRange(1500 / toMetre, Number(range.Groups[1].Value) - 0.01, Number(range.Groups[2].Value) + 0.01);

            var contact = TestModel.TagsOf(commands, "RESERVOIRCONTACT").Single();
            Assert.Equal("Well1_Reservoir", TestModel.ValueOf(commands, contact, "LABEL"));
        }

        [Fact]
        public void EquipmentBelowTotalDepthIsReportedNotPlaced()
        {
            var dmlCase = TestModel.DefaultCase();
            dmlCase.Well.Equipment.ProductionEquipment.Add(new Valve { Name = "Deep", Depth = 2500, InnerDiameter = 0.05 });
            var messages = new List<string>();

            var commands = TestModel.Generate(dmlCase, TestUnits.Create("SI"), messages);

            Assert.Empty(TestModel.TagsOf(commands, "VALVE"));
            Assert.Contains(messages, m => m.Contains("below the total depth"));
        }

        [Fact]
        public void DiscretizationKeepsMinimumPipeLengthAndMaximumSectionLength()
        {
            var dmlCase = TestModel.DefaultCase();
            dmlCase.ApplicationData.O4WData.Conversion.DiscretizationParameterRows.Add(
                new DiscretizationParameterRow { BottomDepth = 2000, MinPipeLength = 300, MaxSectionLength = 40, MinNumberOfSections = 3 });

            var commands = TestModel.Generate(dmlCase, TestUnits.Create("SI"));

            foreach (var pipe in TestModel.TagsOf(commands, "PIPE"))
            {
                var sections = TestModel.KeyOf(commands, pipe, "LSEGMENT").Values.Select(Number).ToList();
                Assert.True(sections.Count >= 3);
                Assert.All(sections, length => Assert.True(length <= 40 + 1e-9));
            }
            var tubing = TestModel.TagsOf(commands, "FLOWPATH").Single(t => TestModel.ValueOf(commands, t, "LABEL") == "Well1_Tubing");
            var boundaries = BoundaryDepths(commands, tubing, 1750, 1.0);
            Assert.All(boundaries.Values, depths => Assert.True(depths.First() - depths.Last() >= 300 - 1e-9));
        }
    }
}
