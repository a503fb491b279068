/*
 * Tests the plug-in manager through test hosts. It covers moving the persistent XML between
 * instances and the labels derived from the well name, and applying the model twice and after a
 * failed load. It also covers carrying the host's unit set to the pages and the model, opening
 * pages from host objects, and offering plot commands only when their result files exist. Each
 * test builds its own hosts and disposes them at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dml;
using OLGACustomProperty;
using SPT.Olga.Contract.DomainModel;
using SPT.Olga.Contract.DomainModel.Events;
using Xunit;

namespace O4W.Tests
{
    public class ManagerTests
    {
        [Fact]
        public void PersistantXmlCarriesTheWellAndLabelToAnotherInstance()
        {
            // Two independent hosts, so the XML is loaded by an instance that never saw the case.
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
                // Registering the first manager as another plug-in of the second host makes the
                // copied well name a duplicate.
                second.Callback.OtherPlugins.Add(first.Manager);
                second.Manager.PersistantXML = first.Manager.PersistantXML;
                Assert.NotEqual(first.Manager.Label, second.Manager.Label);
                // A duplicate name yields a generated label of O4W followed by digits; the empty
                // name below gets the same form.
                Assert.Matches("^O4W[0-9]+$", second.Manager.Label);

                var project = Project.FromXml(first.Manager.PersistantXML, null);
                // The well name is cleared on a project parsed from the XML and then loaded back,
                // because PersistantXML is how a case enters the manager.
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
                // Applied twice, so the owner check below can show that the second apply removed
                // the first batch.
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));

                var model = File.ReadAllText(host.Callback.ModelFile);
                Assert.Contains("NC FLOWPATH LABEL=Well1_Tubing", model);
                // The host keeps each applied batch; only the plug-in's RemoveObjects drops the first.
                Assert.Single(Regex.Matches(model, "^OWNER " + host.Manager.InstanceID, RegexOptions.Multiline));
                // The host case's OPTIONS give the well's model a real COMPOSITIONAL setting.
                Assert.Contains("COMPOSITIONAL=OFF", model);

                // A generation that fails leaves a freshly loaded well modified and still hears outside edits.
                var project = Project.FromXml(host.Manager.PersistantXML, null);
                // Annulus flow is turned off and every annulus fluid is removed; the generation
                // below is expected to fail for this case.
                project.Case[0].ApplicationData.O4WData.Conversion.FlowInAnnulus = false;
                project.Case[0].Well.WellboreGeometry.AnnulusFluid.Clear();
                host.Manager.PersistantXML = project.ToXml();
                Assert.False(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.True(host.Manager.DmlListener.IsModified);
                // Published with this instance's id and the host's rules id, the pair the model
                // listener filters on.
                host.Callback.Events.GetEvent<NodeChangedEvent>().Publish(new NodeChangedEventArgs(host.Manager.InstanceID.ToString(), host.Callback.OLGACaseRulesId));
                Assert.True(host.Manager.OlgaModelListener.IsModified);
            }
        }

        /// <summary>
        /// Returns every descendant control depth first, with each child followed by its own
        /// descendants.
        /// </summary>
        private static IEnumerable<Control> Within(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Within(c)));
        }

        [Fact]
        public void TheHostsUnitSetSwitchReachesThePagesAndTheNextModel()
        {
            using (var host = new TestHost())
            {
                var page = host.ShowPage("NODE");

                host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);

                // The node page's grid is found by its pressure column, whose header should show
                // the new unit after the switch.
                var grid = Within(page).OfType<DataGridView>().First(g => g.Columns.Contains("PressureColumn"));
                Assert.Contains("psia", grid.Columns["PressureColumn"].HeaderText);
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                var model = File.ReadAllText(host.Callback.ModelFile);
                // The generated model text must carry the oil-field units after the values: psia,
                // F and ft.
                Assert.Matches(@"PRESSURE=[-0-9.E]+ psia", model);
                Assert.Matches(@"TEMPERATURE=[-0-9.E]+ F,", model);
                Assert.Matches(@"XEND=[-0-9.E]+ ft,", model);
            }
        }

        [Fact]
        public void AnObjectTheHostShowsOpensItsPage()
        {
            using (var host = new TestHost())
            {
                host.ShowPage("OPTIONS");
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                var objects = host.Callback.Model.Objects();

                // Objects are matched by their text, a keyword and a label, after Apply has given
                // the host the model's objects.
                host.Callback.ShowObject(objects.Single(o => o.ToString() == "NODE Well1_TH_MD_0m"));
                Assert.IsType<BCContainerUserControl>(host.Manager.ControlHandler.SelectedControl);
                host.Callback.ShowObject(objects.Single(o => o.ToString() == "RESERVOIRCONTACT Well1_Reservoir"));
                Assert.IsType<ReserviorUserControl>(host.Manager.ControlHandler.SelectedControl);
            }
        }

        [Fact]
        public void PlotCommandsAreOfferedOnlyWithTheirResultFiles()
        {
            using (var host = new TestHost())
            {
                // Called with true, these only report whether each command is offered; no result
                // file exists yet.
                Assert.False(host.Manager.PlotTPL(true));
                Assert.False(host.Manager.PlotPPL(true));
                Assert.False(host.Manager.OpenOUT(true));

                var caseFile = Path.Combine(host.Callback.OLGACasePath, host.Callback.OLGACaseName);
                // Empty .tpl and .out files next to the case turn on the TPL and OUT commands. PPL
                // stays off because no .ppl file is written.
                File.WriteAllText(caseFile + ".tpl", "");
                File.WriteAllText(caseFile + ".out", "");

                Assert.True(host.Manager.PlotTPL(true));
                Assert.False(host.Manager.PlotPPL(true));
                Assert.True(host.Manager.OpenOUT(true));
            }
        }
    }
}
