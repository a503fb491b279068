/*
 * Tests that drive the Case definition page, its data view and the simulation page of a running
 * host, and check that edits reach the case, the undo history, the well library files and the
 * generated model commands. A test either uses the per-test host held by the class or makes its
 * own TestHost when it needs a fresh instance or a shown form. The private helpers fetch page
 * fields by name through TestModel.Field and read option and variable values out of generated
 * commands, so the asserts compare against the same output the program writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using OLGACustomProperty.Command;
using Xunit;

namespace O4W.Tests
{
    public class CaseDefinitionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own host,
        /// and Dispose releases it when that test ends.
        /// </summary>
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        /// <summary>The Case definition page the control handler built, and the data view it made for the current case.</summary>
        private static CaseDefDataView PageDataView(Manager manager, out CaseDefUserControl page)
        {
            // The page is looked up among the pages the manager's control handler built, and its
            // _dataView field holds the view for the current case; the cast throws if that field
            // holds another type.
            page = TestModel.Page<CaseDefUserControl>(manager);
            return (CaseDefDataView)TestModel.Field(page, "_dataView");
        }

        private CaseDefDataView CaseDefView()
        {
            CaseDefUserControl page;
            // Reads the data view from the per-test host; the page itself is not needed by the
            // callers.
            return PageDataView(_host.Manager, out page);
        }

        private static string OptionOf(Commands commands, string key)
        {
            // Single requires exactly one OPTIONS keyword in the generated commands, so the test
            // fails with an exception if there is none or more than one.
            return TestModel.ValueOf(commands, TestModel.TagsOf(commands, "OPTIONS").Single(), key);
        }

        /// <summary>The variables set on the keywords of a type (profile/output data use SetOutputVariables, trends SetKey).</summary>
        private static List<string> VariablesOf(Commands commands, string type)
        {
            var tags = TestModel.TagsOf(commands, type);
            // Collects the values of every VARIABLE key on any keyword of the type, in item order,
            // dropping repeats; for example, keywords holding PT TM and then TM give PT, TM.
            return commands.Items.Where(i => tags.Contains(i.Tag) && i.Key == "VARIABLE").SelectMany(i => i.Values).Distinct().ToList();
        }

        private static string NewFolder()
        {
            // The GUID in N format keeps each call's folder distinct, so tests never share library
            // contents; the caller deletes the folder itself.
            var folder = Path.Combine(Path.GetTempPath(), "O4W-library-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void WellNameEditOnThePageBecomesTheLabelOnlyWhenValid()
        {
            var host = _host;
            using (var other = new TestHost())
            {
                // The callback lists a second instance whose label is Taken, so the first instance
                // must refuse that name as its label.
                host.Callback.OtherPlugins.Add(other.Manager);
                other.Manager.CurrentPluginLabel = "Taken";
                CaseDefUserControl page;
                var view = PageDataView(host.Manager, out page);

                // A valid, unused name is copied from the well name to the manager's label.
                view.WellDisplayName = "Producer2";
                Assert.Equal("Producer2", host.Manager.Label);

                // A name another instance already uses is still stored as the well name, but the
                // label keeps the old value and the indexer returns a non-empty error text for the
                // property.
                view.WellDisplayName = "Taken";
                Assert.Equal("Taken", host.Manager.Case.CaseDescription.WellName);
                Assert.Equal("Producer2", host.Manager.Label);
                Assert.NotEqual(string.Empty, view["WellDisplayName"]); // the page's error provider marks it
                // A name like this one is also refused as a label, and the label stays Producer2.
                view.WellDisplayName = "not a label!";
                Assert.Equal("Producer2", host.Manager.Label);

                // Three undos take back the three well name edits in turn, so the label returns to
                // the starting Well1.
                view.Undo();
                view.Undo();
                view.Undo();
                Assert.Equal("Well1", host.Manager.Label);
            }
        }

        /// <summary>The started program showing the Case definition page, with the focus in one of its text boxes.</summary>
        private static TextBox ShowPageWithFocusIn(TestHost host, Form form, string textBox)
        {
            // The plugin UI is put on a shown form before navigating, so the page is created and
            // laid out as in the running program before ActiveControl moves the focus into the
            // named text box.
            form.Controls.Add(host.Manager.PluginUI);
            form.Show();
            host.Manager.ControlHandler.Navigate("OPTIONS");
            var page = (ContainerControl)host.Manager.ControlHandler.SelectedControl;
            page.ActiveControl = (TextBox)TestModel.Field(page, textBox);
            return (TextBox)page.ActiveControl;
        }

        [Fact]
        public void VerifyCommitsTheEditStillInTheWellBox()
        {
            using (var host = new TestHost())
            using (var form = new Form())
            {
                // The text is appended but the focus never leaves the box; Verify's question is
                // answered Yes, and the model file must still carry the new well name in the flow
                // path label.
                ShowPageWithFocusIn(host, form, "_wellTextBox").AppendText("X");
                using (TestModel.AnswerNextMessageBox(DialogResult.Yes))
                    host.Manager.Verify(false);

                Assert.Contains("NC FLOWPATH LABEL=Well1X_Tubing", File.ReadAllText(host.Callback.ModelFile));
            }
        }

        [Fact]
        public void EnterInTheInformationBoxStartsASecondLine()
        {
            using (var host = new TestHost())
            using (var form = new Form())
            {
                var box = ShowPageWithFocusIn(host, form, "informationTextBox");
                box.AppendText("line one");
                // OnKeyDown is protected, so reflection delivers the Enter key as typing would;
                // the next line types into whichever box is active afterwards.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
                ((TextBox)((ContainerControl)host.Manager.ControlHandler.SelectedControl).ActiveControl).AppendText("line two");
                host.Manager.FileSave(false);

                // The saved well file is read back with Project.FromXml; the description must hold
                // both lines joined by Environment.NewLine, and the creator name must be empty,
                // not null.
                var saved = Project.FromXml(File.ReadAllText(host.Callback.WellFile), null).Case[0].CaseDescription;
                Assert.Equal("line one" + Environment.NewLine + "line two", saved.Description);
                Assert.Equal(string.Empty, saved.CreatorName);
            }
        }

        [Fact]
        public void LibraryWellImportKeepsTheWellNamePvtFilesAndEmptyTemplateObservations()
        {
            // The per-test host is the source instance whose page writes the template to the
            // library; a second host then imports it.
            var source = _host;
            using (var target = new TestHost())
            {
                // The template: added to the library from the first instance's page.
                CaseDefUserControl page;
                var sourceView = PageDataView(source.Manager, out page);
                sourceView.WellDisplayName = "Template1";
                sourceView.FieldName = "North field";
                // The template has its own PVT file and output variable list but no profile
                // variables.
                source.Manager.Case.Operation.PvtFilename = new System.ComponentModel.BindingList<string> { "template.tab" };
                source.Manager.Case.Production.Observations.OutputVariable = new System.ComponentModel.BindingList<string> { "TM" };
                using (var form = new WellInformationConfirmationForm(sourceView))
                    form.WriteWellToLibrary();

                var targetCase = target.Manager.Case;
                // The target case sets its own well name, PVT file, profile list and output list,
                // so the asserts show which of them the import keeps.
                targetCase.CaseDescription.WellName = "Producer2";
                targetCase.Operation.PvtFilename = new System.ComponentModel.BindingList<string> { "own.tab" };
                targetCase.Production.Observations.ProfileVariable = new System.ComponentModel.BindingList<string> { "PT" };
                targetCase.Production.Observations.OutputVariable = new System.ComponentModel.BindingList<string> { "GT" };
                // The library view reads the folder the source page wrote to. The import's message
                // box is answered OK, and LoadWellFromLibrary must report success.
                using (var library = new WellLibraryDataView(new WellLibraryParser(), sourceView.WellLibraryLocation))
                using (TestModel.AnswerNextMessageBox(DialogResult.OK))
                    Assert.True(target.Manager.LoadWellFromLibrary(library.Items.Single(i => i.WellName == "Template1").FileName));

                var loaded = target.Manager.Case;
                // The import replaces the case object. The target keeps its well name and PVT
                // files, takes the template's field name, and keeps its own profile list where the
                // template's list was empty.
                Assert.NotSame(targetCase, loaded);
                Assert.Equal("Producer2", loaded.CaseDescription.WellName);
                Assert.Equal("North field", loaded.CaseDescription.FieldName);
                Assert.Equal(new[] { "own.tab" }, loaded.Operation.PvtFilename);
                Assert.Equal(new[] { "PT" }, loaded.Production.Observations.ProfileVariable); // template had none
                Assert.Equal(new[] { "TM" }, loaded.Production.Observations.OutputVariable); // template's list wins
                // The page's data view is fetched again, and it must show the imported field name.
                Assert.Equal("North field", PageDataView(target.Manager, out page).FieldName);
            }
        }

        [Fact]
        public void DrillingFluidAndInhibitorTicksReachTheGeneratedOptionsAndUndoTakesThemBack()
        {
            var dmlCase = _host.Manager.Case;
            var view = CaseDefView();

            view.UseDrillingFluid = true;
            view.UseInhibitor = true;
            view.MeOH = true;
            view.Meg = false; // the radio button being cleared must not change the choice
            // Generating the model turns the ticks into OPTIONS values, and the view still reports
            // MeOH as the only chosen inhibitor.
            var commands = TestModel.Generate(_host);
            Assert.Equal("ON", OptionOf(commands, "DRILLING"));
            Assert.Equal("MEOH", OptionOf(commands, "COMPOSITIONAL"));
            Assert.True(view.MeOH && !view.Meg && !view.EtOH);

            view.Undo(); // MeOH
            view.Undo(); // inhibitor
            // After two undos the inhibitor flag is off and the inhibitor type is back at MEG, its
            // value before MeOH was picked.
            Assert.False(dmlCase.ApplicationData.O4WData.Conversion.UseInhibitor);
            Assert.Equal(InhibitorTypeDef.MEG, dmlCase.ApplicationData.O4WData.Conversion.Inhibitor);
            // Redo reapplies only the inhibitor step, so COMPOSITIONAL must no longer be OFF;
            // which inhibitor it names is not checked.
            view.Redo();
            Assert.True(view.UseInhibitor);
            Assert.NotEqual("OFF", OptionOf(TestModel.Generate(_host), "COMPOSITIONAL"));
        }

        [Fact]
        public void DrillingFluidTurnOffAndItsDeclinedConfirmation()
        {
            var conversion = _host.Manager.Case.ApplicationData.O4WData.Conversion;
            var page = _host.ShowPage("OPTIONS");
            var box = (CheckBox)TestModel.Field(page, "drillingfluidCheckbox");
            conversion.UseDrillingFluid = true;
            // The case is changed behind the binding, so ReadValue pulls the new value into the
            // box before the box is cleared.
            box.DataBindings["Checked"].ReadValue();

            // Declined: the box shows drilling fluid on again, and nothing is recorded for undo.
            using (TestModel.AnswerNextMessageBox(DialogResult.No))
                box.Checked = false;
            Assert.True(box.Checked);
            Assert.True(conversion.UseDrillingFluid);
            Assert.False(CaseDefView().CanUndo());

            // Confirmed: drilling fluid is off in the case and in the generated options.
            using (TestModel.AnswerNextMessageBox(DialogResult.Yes))
                box.Checked = false;
            Assert.Equal("OFF", OptionOf(TestModel.Generate(_host), "DRILLING"));
            // One manager undo reverses the confirmed change, and the binding shows drilling fluid
            // ticked again.
            _host.Manager.Undo(false);
            Assert.True(conversion.UseDrillingFluid);
            Assert.True(box.Checked);
        }

        [Fact]
        public void OptionBoxesFollowTheirTicksAndKeepThemThroughADisabledWindow()
        {
            using (var host = new TestHost())
            {
                var page = host.ShowPage("OPTIONS");
                var annulus = (CheckBox)TestModel.Field(page, "annulusCheckBox");
                var steadyState = (CheckBox)TestModel.Field(page, "steadyStateCheckBox");
                // With the annulus box cleared, the steady state box stays enabled, and clearing
                // it turns the flag off in the case.
                annulus.Checked = false;
                Assert.True(steadyState.Enabled);
                steadyState.Checked = false;
                Assert.False(host.Manager.Case.ApplicationData.O4WData.Conversion.UseSteadyStateCalc);
                annulus.Checked = true;

                ((CheckBox)TestModel.Field(page, "inhibitorCheckBox")).Checked = true;
                ((RadioButton)TestModel.Field(page, "radioButtonMeOH")).PerformClick();
                // Mono disables and enables the host's window around a modal dialog, such as Verify's question.
                host.Form.Enabled = false;
                host.Form.Enabled = true;
                // Once the window is enabled again, Apply must succeed and the model file must
                // name MeOH, so the ticks survive the window being disabled.
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.Contains("COMPOSITIONAL=MEOH", File.ReadAllText(host.Callback.ModelFile));
            }
        }

        [Fact]
        public void UndoShowsTheOldFieldNameInTheBoxAtOnce()
        {
            using (var host = new TestHost())
            {
                var field = (TextBox)TestModel.Field(host.ShowPage("OPTIONS"), "_fieldTextBox");
                field.Text = "Alpha";
                field.DataBindings["Text"].WriteValue(); // as leaving the box does
                // Undo brings the field name back to empty, and the box must show it with no
                // further refresh.
                host.Manager.Undo(false);
                Assert.Equal("", field.Text);

                // Appending after the undo must build on the empty text, so the case ends up with
                // Z rather than AlphaZ.
                field.Text += "Z";
                field.DataBindings["Text"].WriteValue();
                Assert.Equal("Z", host.Manager.Case.CaseDescription.FieldName);
            }
        }

        [Fact]
        public void TurningOffFlowInAnnulusDropsTheSecondTubingAndUndoRestoresIt()
        {
            var dmlCase = _host.Manager.Case;
            dmlCase.Well.Tubing.Add(new Tubing { Name = "Tubing 2" });
            // After a second tubing is added the case has a second production boundary condition;
            // the reference is kept to check that undo restores that same object.
            var secondBoundary = dmlCase.Production.ProductionBoundaryCondition[1];
            var annulus = (CheckBox)TestModel.Field(_host.ShowPage("OPTIONS"), "annulusCheckBox");
            // The question about dropping the second tubing is answered Yes, and only one tubing
            // remains.
            using (TestModel.AnswerNextMessageBox(DialogResult.Yes))
                annulus.Checked = false;
            Assert.Single(dmlCase.Well.Tubing);

            _host.Manager.Undo(false); // one step: flag and tubing
            // An answer is prepared so that a question would not block Redo; if it is still
            // enabled afterwards, no message box used it.
            using (var answer = TestModel.AnswerNextMessageBox(DialogResult.Yes))
            {
                _host.Manager.Redo(false);
                Assert.True(answer.Enabled); // no question came up
            }
            Assert.Single(dmlCase.Well.Tubing);
            Assert.False(annulus.Checked);

            _host.Manager.Undo(false);
            Assert.True(annulus.Checked);
            Assert.Same(secondBoundary, dmlCase.Production.ProductionBoundaryCondition[1]);
            // The initial conditions page must show the second tubing panel again, with a
            // non-empty grid, so the restored tubing reaches that page too.
            _host.Manager.ControlHandler.Navigate("INITIALCONDITIONS");
            var page = _host.Manager.ControlHandler.SelectedControl;
            Assert.False(((SplitContainer)TestModel.Field(page, "_splitContainerTubings")).Panel2Collapsed);
            var secondGrid = TestModel.Field(TestModel.Field(page, "_dualTubingInitialConditionUserControl"), "_initCondTubingDataGridView");
            Assert.NotEmpty((BindingSource)((DataGridView)secondGrid).DataSource);
        }

        [Fact]
        public void WellLibraryListsOnlyTheWellsOfItsFolder()
        {
            var folder = NewFolder();
            try
            {
                // An empty folder and a folder that does not exist both give an empty list, not an
                // error.
                using (var empty = new WellLibraryDataView(new WellLibraryParser(), folder))
                    Assert.Empty(empty.Items);
                using (var missing = new WellLibraryDataView(new WellLibraryParser(), Path.Combine(folder, "none")))
                    Assert.Empty(missing.Items);

                // Add the current well through the confirmation dialog (without showing it), next to a non-well file.
                var view = CaseDefView();
                view.WellLibraryLocation = Path.Combine(folder, "lib");
                view.FieldName = "North field";
                view.CreatorName = "Ann";
                view.Description = new[] { "first line", "second line" };
                // Writing the well creates the lib folder under the view's library location, which
                // the next line needs to place a non-well XML file beside it.
                using (var form = new WellInformationConfirmationForm(view))
                    form.WriteWellToLibrary();
                File.WriteAllText(Path.Combine(folder, "lib", "notes.xml"), "<notes />");

                using (var library = new WellLibraryDataView(new WellLibraryParser(), view.WellLibraryLocation))
                {
                    // The notes file in the same folder is not listed. The one item is the well
                    // file, named after the well with the .o4w extension, and its description
                    // lines are joined by Environment.NewLine.
                    var item = Assert.Single(library.Items);
                    Assert.Equal(Path.Combine(folder, "lib", "Well1.o4w"), item.FileName);
                    Assert.Equal("Well1", item.WellName);
                    Assert.Equal("North field", item.FieldName);
                    Assert.Equal("Ann", item.CreatorName);
                    Assert.Equal(new[] { "first line", "second line" }, item.Description.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                }
            }
            finally
            {
                // The temporary folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ChosenVariablesLandInTheObservationsAndTheGeneratedOutputKeywords()
        {
            var dmlCase = _host.Manager.Case;
            // The simulation page keeps its data view in the m_DataView field.
            var view = (SimulationDataView)TestModel.Field(TestModel.Page<SimulationUserControl>(_host.Manager), "m_DataView");
            view.ProfileVarsString = "PT TM";
            view.TrendVarsString = "PT";
            // Spaces, semicolons and commas all separate names, repeats are dropped and first-seen
            // order is kept, so "TM;PT, TM" becomes TM, PT.
            view.OutputVarsString = "TM;PT, TM";

            Assert.Equal(new[] { "PT", "TM" }, dmlCase.Production.Observations.ProfileVariable);
            Assert.Equal(new[] { "PT" }, dmlCase.Production.Observations.TrendVariable);
            Assert.Equal("TM, PT", view.OutputVarsString);
            // The generated PROFILEDATA, OUTPUTDATA and TRENDDATA keywords must carry the same
            // lists in the same order.
            var commands = TestModel.Generate(_host);
            Assert.Equal(new[] { "PT", "TM" }, VariablesOf(commands, "PROFILEDATA"));
            Assert.Equal(new[] { "TM", "PT" }, VariablesOf(commands, "OUTPUTDATA"));
            Assert.Equal(new[] { "PT" }, VariablesOf(commands, "TRENDDATA"));

            // One undo takes back only the last change, the output variables, which then disappear
            // from the case and from the generated commands.
            view.Undo();
            Assert.Empty(dmlCase.Production.Observations.OutputVariable);
            Assert.Empty(VariablesOf(TestModel.Generate(_host), "OUTPUTDATA"));
        }
    }
}
