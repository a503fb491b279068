using System.IO;
using System.Text.RegularExpressions;
using Dml;
using Xunit;

namespace O4W.Tests
{
    public class ManagerTests
    {
        [Fact]
        public void PersistantXmlCarriesTheWellAndLabelToAnotherInstance()
        {
            using (var first = new TestHost())
            using (var second = new TestHost())
            {
                first.Manager.Case.CaseDescription.WellName = "Alpha";
                var xml = first.Manager.PersistantXML;

                second.Manager.PersistantXML = xml;

                Assert.Equal("Alpha", second.Manager.Label);
                // A loaded case starts unmodified.
                Assert.Equal(xml.Replace("<DmlModified>true<", "<DmlModified>false<"), second.Manager.PersistantXML);
            }
        }

        [Fact]
        public void EmptyOrDuplicateWellNameGetsAGeneratedLabel()
        {
            using (var first = new TestHost())
            using (var second = new TestHost())
            {
                second.Callback.OtherPlugins.Add(first.Manager);
                second.Manager.PersistantXML = first.Manager.PersistantXML;
                Assert.NotEqual(first.Manager.Label, second.Manager.Label);
                Assert.Matches("^O4W[0-9]+$", second.Manager.Label);

                var project = Project.FromXml(first.Manager.PersistantXML, null);
                project.Case[0].CaseDescription.WellName = "";
                first.Manager.PersistantXML = project.ToXml();
                Assert.Matches("^O4W[0-9]+$", first.Manager.Label);
            }
        }

        [Fact]
        public void GenerationAppliesTheFlowPathsAndReplacesTheWellsObjects()
        {
            using (var host = new TestHost())
            {
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));

                var model = File.ReadAllText(host.Callback.ModelFile);
                Assert.Contains("NC FLOWPATH LABEL=Well1_Tubing", model);
                Assert.Single(Regex.Matches(model, "^OWNER ", RegexOptions.Multiline));
            }
        }

        [Fact]
        public void PlotCommandsAreOfferedOnlyWithTheirResultFiles()
        {
            using (var host = new TestHost())
            {
                Assert.False(host.Manager.PlotTPL(true));
                Assert.False(host.Manager.PlotPPL(true));
                Assert.False(host.Manager.OpenOUT(true));

                var caseFile = Path.Combine(host.Callback.OLGACasePath, host.Callback.OLGACaseName);
                File.WriteAllText(caseFile + ".tpl", "");
                File.WriteAllText(caseFile + ".out", "");

                Assert.True(host.Manager.PlotTPL(true));
                Assert.False(host.Manager.PlotPPL(true));
                Assert.True(host.Manager.OpenOUT(true));
            }
        }
    }
}
