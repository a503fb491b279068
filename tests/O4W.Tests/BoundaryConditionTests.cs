/*
 * Tests that drive the Boundary conditions page ("NODE") and the source inflow dialog the way a
 * user would, through tabs, radio buttons, grid cells and context menus. They then check the case
 * objects, the generated model commands or the written model file. Each test gets its own TestHost
 * through the field; a few also build a second host in a using block. Private controls and fields
 * are reached by name through TestModel.Field, so renaming them breaks these tests only when they
 * run. Pressures are typed in the shown client unit (bara unless changed) and kept in the case in
 * pascals, so a typed 3 reads back as 3e5.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using OLGACustomProperty;
using OLGACustomProperty.Command;
using SPTToolBox.DataViewLayer;
using UnitConversion;
using Xunit;

namespace O4W.Tests
{
    public class BoundaryConditionTests : IDisposable
    {
        /// <summary>
        /// Pascals in one psi, used to check values after a switch to psia, e.g. 20e5 Pa / PaPerPsi
        /// ≈ 290.08 psia.
        /// </summary>
        private const double PaPerPsi = 6894.757293168;

        /// <summary>
        /// xUnit makes a new instance of the class for every test, so each test starts from a fresh
        /// host, which Dispose releases afterwards.
        /// </summary>
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        /// <summary>The data view the Boundary conditions page made for the current case, with the page shown.</summary>
        private BCDataView LoadView()
        {
            // ShowPage returns the shown page control, whose private _bcDataView field is read by
            // name.
            return (BCDataView)TestModel.Field(_host.ShowPage("NODE"), "_bcDataView");
        }

        /// <summary>Selects a tab of the shown page and returns the boundary control on it.</summary>
        private object SelectTab(string tab, string control)
        {
            // Works on whatever page the control handler has selected, so a page must already be
            // shown through LoadView or ShowPage.
            var page = _host.Manager.ControlHandler.SelectedControl;
            ((TabControl)TestModel.Field(page, "tabControlBC")).SelectedTab = (TabPage)TestModel.Field(page, tab);
            // Lets the messages queued by the tab switch run before the tab's control is handed
            // back to the caller.
            Application.DoEvents();
            return TestModel.Field(page, control);
        }

        private static void Click(object control, string radioButton)
        {
            ((RadioButton)TestModel.Field(control, radioButton)).PerformClick();
        }

        /// <summary>
        /// Adds a row as the grid's insert command does and types its values in client units.
        /// </summary>
        private static void AddRow(BCDataViewItem item, double time, double pressure, double gasFraction)
        {
            // AddNew goes through the item's binding list, so the new row is also added to the
            // item's Items before its values are set.
            var row = (BCTimeSeriesItem)((System.ComponentModel.IBindingList)item.Items).AddNew();
            row.Time = time;
            row.Pressure = pressure;
            row.GasFraction = gasFraction;
        }

        /// <summary>
        /// The node whose label starts with the prefix (TH = tubing head, CH = casing head), or null.
        /// </summary>
        private static string NodeTag(Commands commands, string labelPrefix)
        {
            // SingleOrDefault throws when two nodes share the prefix, so duplicate labels fail the
            // test instead of one of them being picked silently.
            return TestModel.TagsOf(commands, "NODE").SingleOrDefault(t => TestModel.ValueOf(commands, t, "LABEL").StartsWith(labelPrefix));
        }

        /// <summary>
        /// Each case picks one boundary type on the annulus tab and checks the casing head node.
        /// FLUID is expected unless the node is closed, and PRESSURE only on a pressure boundary;
        /// no boundary expects no node at all.
        /// </summary>
        [Theory]
        [InlineData("radioButtonUseClosedBoundary", "CLOSED")]
        [InlineData("radioButtonUsePressureBoundary", "PRESSURE")]
        [InlineData("radioButtonCoonectionPoint", "INTERNAL")]
        [InlineData("radioButtonNoBoundary", null)]
        public void EachNodeTypeOfTheAnnulusTabGivesItsNodeInTheModel(string radioButton, string nodeType)
        {
            var item = LoadView().AnnulusBcDataViewItem;
            var annulus = SelectTab("tabPageAnnulusBC", "_annulusBcControl");
            // The tab starts on a pressure boundary; go elsewhere first so every case is a change.
            Click(annulus, radioButton == "radioButtonUseClosedBoundary" ? "radioButtonCoonectionPoint" : "radioButtonUseClosedBoundary");
            Click(annulus, radioButton);
            // The model is expected to carry only "GAS", the part before the file name in
            // parentheses.
            item.FluidTag = "GAS (fluid.tab)";
            // Pressure 10 is in bara, and the PRESSURE key is expected to read "10".
            AddRow(item, 0, 10, 0.5);

            var commands = TestModel.Generate(_host);
            var node = NodeTag(commands, "Well1_CH_");
            if (nodeType == null)
            {
                Assert.Null(node);
                return;
            }
            Assert.Equal(nodeType, TestModel.ValueOf(commands, node, "TYPE"));
            Assert.Equal(nodeType == "CLOSED" ? null : "GAS", TestModel.ValueOf(commands, node, "FLUID"));
            Assert.Equal(nodeType == "PRESSURE" ? "10" : null, TestModel.ValueOf(commands, node, "PRESSURE"));
        }

        /// <summary>
        /// Total fractions picks TOTALWATERFRACTION over WATERFRACTION. DRILLINGFLUID is written
        /// only when both the case option and the boundary option are on (last row); with the case
        /// option off, the third row still writes WATERFRACTION.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, "TOTALWATERFRACTION", "WATERFRACTION")]
        [InlineData(false, false, false, "WATERFRACTION", "TOTALWATERFRACTION")]
        [InlineData(false, false, true, "WATERFRACTION", "DRILLINGFLUID")]
        [InlineData(false, true, true, "DRILLINGFLUID", "WATERFRACTION")]
        public void FractionAndDrillingFluidChoicesDecideTheNodeKeys(bool totalFractions, bool caseDrillingFluid, bool boundaryDrillingFluid,
            string writtenKey, string clearedKey)
        {
            var dmlCase = _host.Manager.Case;
            // The case option is set before LoadView, and the visibility asserted below follows
            // it.
            dmlCase.ApplicationData.O4WData.Conversion.UseDrillingFluid = caseDrillingFluid;
            var item = LoadView().ProductionBcDataViewItems[0];
            item.UseTotalFractions = totalFractions;
            // The item exposes both radio choices as separate properties; both are set so that
            // they agree.
            item.DontUseTotalFractions = !totalFractions;
            item.UseDrillingFluid = boundaryDrillingFluid;
            item.DrillingFluidTag = "MUD (mud.tab)";
            Assert.Equal(caseDrillingFluid, item.UseDrillingFluidVisible);
            Assert.Equal(!boundaryDrillingFluid, item.NotUseDrillingFluid);

            var commands = TestModel.Generate(_host);
            var node = NodeTag(commands, "Well1_TH_");
            // The written key must be a SetKey on the node, and the other key must be cleared and
            // never set.
            Assert.Equal(CommandKind.SetKey, TestModel.KeyOf(commands, node, writtenKey).Kind);
            Assert.Contains(commands.Items, i => i.Tag == node && i.Kind == CommandKind.ClearKey && i.Key == clearedKey);
            Assert.DoesNotContain(commands.Items, i => i.Tag == node && i.Kind == CommandKind.SetKey && i.Key == clearedKey);
        }

        /// <summary>The host's Undo and Redo reach the selected tab's edits.</summary>
        [Fact]
        public void UndoAndRedoWalkTheGridEditsBackAndForthInTheCase()
        {
            var manager = _host.Manager;
            var item = LoadView().AnnulusBcDataViewItem;
            var annulus = SelectTab("tabPageAnnulusBC", "_annulusBcControl");
            var grid = (DataGridView)TestModel.Field(annulus, "bcTimeSeriesDataGridView");
            var series = manager.Case.Production.AnnulusBoundaryCondition.BoundaryConditionTimeSerie;
            // Edits in order: two rows, a deletion of the first row, the total water fraction
            // choice, a unit switch, then a pressure of 60 psia on the remaining row (time 10).
            AddRow(item, 0, 2, 0);
            AddRow(item, 10, 3, 0);
            GridMouse.RightClickAndPick(grid, 0, 0, "Delete Row(s)");
            Click(annulus, "radioButtonTotalWaterfr");
            // A unit change between edits (bara to psia): the next edit and its undo still act in
            // the shown unit.
            GridMouse.RightClickAndPick(grid, grid.Columns["PressureColumn"].Index, -1, "Pressure unit", "psia");
            grid.Rows[0].Cells["PressureColumn"].Value = 60.0;

            // The unit switch is not an undo step: the first undo reverts the 60 psia edit and the
            // second the fraction choice.
            manager.Undo(false);
            Assert.Equal(3e5, series.Single().Pressure, 6);
            // The restored 3e5 Pa still shows in psia: 3e5 / PaPerPsi ≈ 43.51.
            Assert.Equal(3e5 / PaPerPsi, item.Items[0].Pressure, 6);
            manager.Undo(false);
            Assert.False(manager.Case.Production.AnnulusBoundaryCondition.UseTotalFractions);
            // The third undo restores the deleted row, so both times 0 and 10 are back.
            manager.Undo(false);
            Assert.Equal(new[] { 0.0, 10.0 }, series.Select(t => t.Time));
            // Undo(true) serves as the loop test and Undo(false) takes the step; the loop ends
            // once Undo(true) returns false, with the series empty.
            while (manager.Undo(true))
                manager.Undo(false);
            Assert.Empty(series);

            while (manager.Redo(true))
                manager.Redo(false);
            // Redoing everything ends at 60 psia, which is 60 × PaPerPsi ≈ 413,685 Pa, on the row
            // at time 10.
            Assert.Equal(60 * PaPerPsi, series.Single().Pressure, 6);
            Assert.Equal(10, series.Single().Time);
            Assert.True(item.UseTotalFractions);
        }

        [Fact]
        public void ThePageShowsTheSecondTubingTabOnlyWithTwoStringsAndEditsTheCaseThroughItsTabs()
        {
            var page = _host.ShowPage("NODE");
            var tabs = ((TabControl)TestModel.Field(page, "tabControlBC")).TabPages;
            var dualTab = (TabPage)TestModel.Field(page, "tabPageDualProdBC");
            var dmlCase = _host.Manager.Case;
            // The case starts with one tubing, so the second tubing tab is not on the page.
            Assert.False(tabs.Contains(dualTab));

            dmlCase.Well.Tubing.Add(new Tubing { Name = "Tubing 2" });
            // Adding a tubing puts the second tab right after the first tubing tab.
            Assert.Equal(1, tabs.IndexOf(dualTab));
            Click(SelectTab("tabPageDualProdBC", "_dualTubingBcUserControl"), "radioButtonUseClosedBoundary");
            // Only the second string's boundary becomes closed; the first keeps its constant
            // pressure.
            Assert.Equal(BoundaryTypeDef.Closed, dmlCase.Production.ProductionBoundaryCondition[1].BoundaryType);
            Assert.Equal(BoundaryTypeDef.ConstantPressure, dmlCase.Production.ProductionBoundaryCondition[0].BoundaryType);

            // The fluid of a tubing top also becomes the tubing's production fluid.
            var first = TestModel.Field(page, "_firstTubingBcUserControl");
            var firstItem = ((BCDataView)TestModel.Field(page, "_bcDataView")).ProductionBcDataViewItems[0];
            firstItem.FluidTag = "OIL (fluid.tab)";
            Assert.Equal("OIL (fluid.tab)", dmlCase.Production.ProductionFluidTag[0]);

            // Water fraction columns follow the total fractions choice.
            Click(first, "radioButtonTotalWaterfr");
            Assert.True(((DataGridViewColumn)TestModel.Field(first, "TotalWaterFractionColumn")).Visible);
            Assert.False(((DataGridViewColumn)TestModel.Field(first, "WaterFractionColumn")).Visible);
            Click(first, "radioButtonWaterFraction");
            Assert.False(((DataGridViewColumn)TestModel.Field(first, "TotalWaterFractionColumn")).Visible);
            Assert.True(((DataGridViewColumn)TestModel.Field(first, "WaterFractionColumn")).Visible);

            // As turning off the annulus flow does: the option first, then the second string.
            var conversion = dmlCase.ApplicationData.O4WData.Conversion;
            // With the option off, both the second tubing tab and the annulus tab leave, although
            // the second tubing still exists.
            conversion.FlowInAnnulus = false;
            Assert.False(tabs.Contains(dualTab));
            Assert.False(tabs.Contains((TabPage)TestModel.Field(page, "tabPageAnnulusBC")));
            dmlCase.Well.Tubing.RemoveAt(1);
            conversion.FlowInAnnulus = true;
            // After the tubing is removed and the option turned back on, only the annulus tab
            // returns.
            Assert.False(tabs.Contains(dualTab));
            Assert.True(tabs.Contains((TabPage)TestModel.Field(page, "tabPageAnnulusBC")));
        }

        [Fact]
        public void AClosedTubingTopStaysClosedThroughADisabledWindow()
        {
            using (var host = new TestHost())
            {
                var top = TestModel.Field(host.ShowPage("NODE"), "_firstTubingBcUserControl");
                ((RadioButton)TestModel.Field(top, "radioButtonUseClosedBoundary")).PerformClick();
                // Mono disables and enables the host's window around a modal dialog, such as Verify's question.
                host.Form.Enabled = false;
                host.Form.Enabled = true;
                // Apply writes the model file, and the last line with the tubing head label must
                // still be a closed node.
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.Contains("TYPE=CLOSED", File.ReadAllLines(host.Callback.ModelFile).Last(l => l.Contains("LABEL=Well1_TH_")));
            }
        }

        /// <summary>
        /// Grids show no new-row line (Mono's adds hidden items): the annulus grid starts empty, its
        /// row menu still opens there, and the rows inserted through it are exactly those of the
        /// case and the model.
        /// </summary>
        [Fact]
        public void GridsShowTheirItemsOnlyAndRowsInsertedThroughTheMenuAreThoseOfTheModel()
        {
            using (var host = new TestHost())
            {
                var page = host.ShowPage("NODE");
                ((TabControl)TestModel.Field(page, "tabControlBC")).SelectedTab = (TabPage)TestModel.Field(page, "tabPageAnnulusBC");
                Application.DoEvents();
                var annulus = TestModel.Field(page, "_annulusBcControl");
                var grid = (DataGridView)TestModel.Field(annulus, "bcTimeSeriesDataGridView");
                var insert = (ToolStripMenuItem)TestModel.Field(annulus, "insertRowAboveToolStripMenuItem");
                // No new-row line is shown, so an empty series gives zero grid rows.
                Assert.Equal(0, grid.RowCount);
                // A right-click: the grid's press, then the cell's press when on a row.
                System.Action<int, double, double> insertAbove = (row, time, pressure) =>
                {
                    var right = new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0);
                    // The protected mouse handlers are invoked by reflection to raise a right
                    // press with no real mouse input.
                    typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { right });
                    // A row of -1 stands for a press off any row, so only the grid's press is
                    // sent.
                    if (row >= 0)
                        typeof(DataGridView).GetMethod("OnCellMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 1, 1, right) });
                    grid.ContextMenuStrip.Show(grid, 100, 100);
                    // The insert item must be enabled even when the press was not on a row.
                    Assert.True(insert.Enabled);
                    insert.PerformClick();
                    grid.ContextMenuStrip.Close();
                    // After the insert, the current cell is on the new row, so its cells take the
                    // values.
                    grid.CurrentCell.OwningRow.Cells["TimeColumn"].Value = time;
                    grid.CurrentCell.OwningRow.Cells["PressureColumn"].Value = pressure;
                };
                insertAbove(-1, 3600, 99);
                // First an empty grid gets (3600 s, 99), then a row inserted above it gets (0 s,
                // 50), giving times 0 and 3600 in grid order.
                insertAbove(0, 0, 50);

                Assert.Equal(2, grid.RowCount);
                Assert.Equal(new[] { 0.0, 3600.0 }, host.Manager.Case.Production.AnnulusBoundaryCondition.BoundaryConditionTimeSerie.Select(t => t.Time));
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                var model = File.ReadAllText(host.Callback.ModelFile);
                // The model lists times and pressures in row order: TIME=(0, 3600), PRESSURE=(50,
                // 99) bara.
                Assert.Contains("LABEL=Well1_CH_MD_0m, TYPE=PRESSURE, X=0 m, Y=0 m, Z=0 m, TIME=(0, 3600) s, PRESSURE=(50, 99) bara", model);
            }
        }

        [Fact]
        public void TheWindowClosesAfterThePageWasShownWithNoFluidChosen()
        {
            using (var host = new TestHost())
            {
                host.ShowPage("NODE");
                var closed = false;
                host.Form.FormClosed += (s, e) => closed = true;
                // Pending messages from showing the page run before the close is requested.
                Application.DoEvents();

                host.Form.Close();

                Assert.True(closed);
                // With no fluid chosen, closing leaves the first tubing's fluid tag empty.
                Assert.Equal(string.Empty, host.Manager.Case.Production.ProductionBoundaryCondition[0].FluidTag);
            }
        }

        private static SourceInflow TwoRowSource()
        {
            // Two sections, at 0 s and 60 s, with mass flows 1 and 2 in the case's unit (kg/s, as
            // the cancel test checks).
            var source = new SourceInflow { Name = "S1", Depth = 1500 };
            source.SourceInflowTimeSeries.Add(new SourceInflowTimeSection { Time = 0, Source = new SourceProperties { Massflow = 1 } });
            source.SourceInflowTimeSeries.Add(new SourceInflowTimeSection { Time = 60, Source = new SourceProperties { Massflow = 2 } });
            return source;
        }

        /// <summary>
        /// Edits two rows and the mass flow unit in the open dialog, then closes it with the given result.
        /// </summary>
        private static void EditAndClose(SourceInflow source, Case dmlCase, IUnitHandler units, DialogResult result)
        {
            // The dialog takes the source by ref, and the caller's variable is the one checked
            // afterwards.
            using (var dialog = new SourceInputDlg(ref source, dmlCase, units))
            {
                dialog.Show();
                var data = (SourceInputData)TestModel.Field(dialog, "m_data");
                // The mass flow unit is switched to lb/s first, so the values below are in lb/s:
                // 10 / 0.45359237 ≈ 22.05 lb/s stands for 10 kg/s.
                DataViewBase.ChangeUnit("lb/s", O4WConversionToken.MassFlowUnitToken, data);
                data.Items[0].MassFlow = 10 / 0.45359237;
                data.Items[1].MassFlow = 20 / 0.45359237;
                data.Items[1].Time = 120;
                data.GiveTotalFraction = true;
                // The result set before Close decides whether the edits reach the source, as the
                // OK and Cancel tests show.
                dialog.DialogResult = result;
                dialog.Close();
            }
        }

        [Fact]
        public void SourceDialogOkWritesTheEditedRowsToTheSourceAndItsKeyword()
        {
            var dmlCase = _host.Manager.Case;
            var units = _host.Manager.UnitHandler;
            var source = TwoRowSource();
            // Added to the production equipment so that model generation writes a SOURCE keyword
            // for it.
            dmlCase.Well.Equipment.ProductionEquipment.Add(source);

            EditAndClose(source, dmlCase, units, DialogResult.OK);

            Assert.Equal(new[] { 10.0, 20.0 }, source.SourceInflowTimeSeries.Select(s => s.Source.Massflow), new ToleranceComparer(1e-9));
            // Giving total fractions in the dialog is expected to set the fraction option to
            // SIFVolume.
            Assert.Equal(SourceInflowInputOptionTypeDef.SIFVolume, source.FlowrateFractionOption);
            var commands = TestModel.Generate(_host);
            var keyword = TestModel.TagsOf(commands, "SOURCE").Single();
            Assert.Equal("0,120", TestModel.ValueOf(commands, keyword, "TIME"));
            // The keyword keeps the unit chosen in the dialog, and its values are converted back
            // to kg/s for the check.
            Assert.Equal("lb/s", TestModel.KeyOf(commands, keyword, "MASSFLOW").Unit);
            Assert.Equal(new[] { 10.0, 20.0 }, TestModel.KeyOf(commands, keyword, "MASSFLOW").Values
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture) * 0.45359237), new ToleranceComparer(1e-6));
            Assert.Equal(CommandKind.SetKey, TestModel.KeyOf(commands, keyword, "TOTALWATERFRACTION").Kind);

            // A gas volume rate takes the gas-relative ratios.
            source.FlowrateInputOption = SourceInflowInputOptionTypeDef.SIFVolume;
            source.SourceInflowTimeSeries[0].Source.Gas.CondensateGasRatio = 1e-4;
            commands = TestModel.Generate(_host);
            keyword = TestModel.TagsOf(commands, "SOURCE").Single();
            Assert.Equal("GAS", TestModel.ValueOf(commands, keyword, "PHASE"));
            Assert.Equal("0.0001,0", TestModel.ValueOf(commands, keyword, "CGR"));
            Assert.NotNull(TestModel.KeyOf(commands, keyword, "WGR"));
            Assert.Null(TestModel.KeyOf(commands, keyword, "GOR"));
        }

        [Fact]
        public void SourceDialogCancelLeavesTheSourceAndTheUnitsAsTheyWere()
        {
            var dmlCase = _host.Manager.Case;
            var units = _host.Manager.UnitHandler;
            var source = TwoRowSource();

            EditAndClose(source, dmlCase, units, DialogResult.Cancel);

            Assert.Equal(new[] { 1.0, 2.0 }, source.SourceInflowTimeSeries.Select(s => s.Source.Massflow));
            Assert.Equal(new[] { 0.0, 60.0 }, source.SourceInflowTimeSeries.Select(s => s.Time));
            Assert.Equal(SourceInflowInputOptionTypeDef.SIFProporties, source.FlowrateFractionOption);
            // The unit switched in the dialog returns to kg/s on cancel.
            Assert.Equal("kg/s", units.GetSelectedUnit(O4WConversionToken.MassFlowUnitToken));
        }

        [Fact]
        public void ARefusedEntryMarksItsRowUntilTheEditIsCancelled()
        {
            var grid = (DataGridView)TestModel.Field(TestModel.Field(_host.ShowPage("NODE"), "_firstTubingBcUserControl"), "bcTimeSeriesDataGridView");
            // The temperature column is found by its bound property, not by its header, which
            // carries the unit.
            grid.CurrentCell = grid.Rows[0].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "Temperature").Index];
            grid.BeginEdit(true);
            // Text that cannot be read as a number, so the grid must refuse the entry.
            grid.EditingControl.Text = "abc";

            Assert.False(grid.EndEdit());
            Assert.NotEmpty(grid.Rows[0].ErrorText);
            grid.CancelEdit();
            // Cancelling the edit clears the row's error.
            Assert.Empty(grid.Rows[0].ErrorText);
            // The refused text never reached the case, which keeps its 20.
            Assert.Equal(20.0, _host.Manager.Case.Production.ProductionBoundaryCondition[0].BoundaryConditionTimeSerie[0].Temperature);
        }

        [Fact]
        public void PressureHeaderMenuChangesTheColumnUnitAndTheModelKeepsThePressure()
        {
            using (var host = new TestHost())
            using (var form = new Form { Width = 1400, Height = 900 })
            {
                // The plugin UI is hosted in a shown form of its own and reached through Navigate
                // rather than ShowPage.
                form.Controls.Add(host.Manager.PluginUI);
                host.Manager.PluginUI.Dock = DockStyle.Fill;
                form.Show();
                host.Manager.ControlHandler.Navigate("NODE");
                var tubingTab = TestModel.Field(host.Manager.ControlHandler.SelectedControl, "_firstTubingBcUserControl");
                var grid = (DataGridView)TestModel.Field(tubingTab, "bcTimeSeriesDataGridView");
                var column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "Pressure");
                // The header names its unit in brackets, bara by default.
                Assert.Equal("Pressure [bara]", column.HeaderText);

                // A row of -1 targets the column header, where the unit menu is opened.
                GridMouse.RightClickAndPick(grid, column.Index, -1, "Pressure unit", "psia");

                // The stored 20e5 Pa (20 bara) is expected to show as about 290.08 psia.
                var psia = 20e5 / PaPerPsi;
                Assert.Equal("Pressure [psia]", column.HeaderText);
                // A unit that is no length leaves the Discretization page's schematic depths in metres.
                Assert.Equal("m", TestModel.Field(TestModel.Field(TestModel.Page<DiscretizationUserControl>(host.Manager), "_wellSchematic"), "_depthUnit"));
                Assert.Equal(psia, System.Convert.ToDouble(grid.Rows[0].Cells[column.Index].Value), 6);
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                var node = System.IO.File.ReadAllLines(host.Callback.ModelFile).Single(l => l.Contains("LABEL=Well1_TH_"));
                // The number before " psia" on the tubing head line shows that the model writes
                // the pressure in the column's selected unit.
                var pressure = System.Text.RegularExpressions.Regex.Match(node, @"PRESSURE=([\d.]+) psia").Groups[1].Value;
                Assert.Equal(psia, double.Parse(pressure, CultureInfo.InvariantCulture), 6);
            }
        }
    }
}
