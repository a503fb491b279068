/*
 * Hosts four boundary-condition editors, one in each tab page, and rebuilds the BCDataView they
 * share each time the manager reports a project change. The data view and the case's conversion
 * settings decide which tabs are shown. The second-tubing and annulus tabs appear only while flow
 * in annulus is on, and the second-tubing tab also needs more than one tubing string. Undo and
 * redo calls go to the editor in the selected tab.
 */
using O4W.DataViewLayer;
using Dml;
using SPTToolBox;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SPTToolBox.DataViewLayer;

namespace O4W
{
  internal partial class BCContainerUserControl : UserControl, IO4WControl
  {
    private readonly BCUserControl _firstTubingBcUserControl;
    private readonly BCUserControl _dualTubingBcUserControl;
    private readonly BCUserControl _annulusBcControl;
    private readonly BCUserControl _wellBottomBcControl;
    private readonly Manager _manager;
    private BCDataView _bcDataView;
    private O4WDataConversion _conversion;


    public BCContainerUserControl(ControlHandler controlHandler)
    {
      InitializeComponent();

      tabPageProdBC.BackColor = SharedResources.O4WBackColor;
      tabPageDualProdBC.BackColor = SharedResources.O4WBackColor;
      tabPageAnnulusBC.BackColor = SharedResources.O4WBackColor;
      tabPageWellBottomBC.BackColor = SharedResources.O4WBackColor;

      _manager = controlHandler.Manager;
      // Subscribed before _bcDataView and _conversion exist, so UpdateVisibility can only run
      // after the first project change has set them.
      _manager.ProjectChanged += OnProjectChanged;

      _firstTubingBcUserControl = new BCUserControl(controlHandler);
      _dualTubingBcUserControl = new BCUserControl(controlHandler);
      _annulusBcControl = new BCUserControl(controlHandler);
      _wellBottomBcControl = new BCUserControl(controlHandler);
      tabPageProdBC.Controls.Add(_firstTubingBcUserControl);
      _firstTubingBcUserControl.Dock = DockStyle.Fill;
      tabPageDualProdBC.Controls.Add(_dualTubingBcUserControl);
      _dualTubingBcUserControl.Dock = DockStyle.Fill;
      tabPageAnnulusBC.Controls.Add(_annulusBcControl);
      _annulusBcControl.Dock = DockStyle.Fill;
      tabPageWellBottomBC.Controls.Add(_wellBottomBcControl);
      _wellBottomBcControl.Dock = DockStyle.Fill;

      var handle = tabControlBC.Handle; //hack to force instance creation!!! Else ControlHandler will not be updated!!
    }

    private void OnProjectChanged(object sender, EventArgs e)
    {
      // Both handlers are unhooked before the objects are replaced, so the old objects no longer
      // call back into this control. On the first project change both fields are null and the
      // block is skipped.
      if (_bcDataView != null)
      {
        _bcDataView.Dispose();
        _conversion.PropertyChanged -= ConversionPropertyChanged;
        _bcDataView.PropertyChanged -= OnDataViewPropertyChanged;
      }
      _bcDataView = new BCDataView(_manager.Case, _manager.Case.Production);
      _bcDataView.Load(_manager.UnitHandler);

      _conversion = _manager.Case.ApplicationData.O4WData.Conversion;
      _conversion.PropertyChanged += ConversionPropertyChanged;
      _bcDataView.PropertyChanged += OnDataViewPropertyChanged;

      // Visibility is set before the editors are initialized. The annulus and well-bottom editors
      // are initialized even when their tab is hidden.
      UpdateVisibility();

      _annulusBcControl.Initialize(_bcDataView.AnnulusBcDataViewItem);
      _wellBottomBcControl.Initialize(_bcDataView.WellBottomBcDataViewItem);
      ResetProductionBcUserControls();
    }

    private void ConversionPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      _conversion = _manager.Case.ApplicationData.O4WData.Conversion;
      UpdateVisibility();
    }

    private void OnDataViewPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var dataView = sender as BCDataView;
      if (dataView == null) return;
      // Only a change to IsDualTubing alters tabs or production items. Other property changes are
      // ignored.
      if (e.PropertyName == PropertyResolver.GetPropertyName<BCDataView>(dataView, v => v.IsDualTubing))
      {
        UpdateVisibility();
        ResetProductionBcUserControls();
      }
    }

    /// <summary>
    /// Items map by position: index 0 goes to tubing 1 and index 1 to tubing 2. With only one item,
    /// the tubing 2 editor keeps whatever item it was last given.
    /// </summary>
    private void ResetProductionBcUserControls()
    {
      if (_bcDataView.ProductionBcDataViewItems.Count > 0)
        _firstTubingBcUserControl.Initialize(_bcDataView.ProductionBcDataViewItems[0]);
      if (_bcDataView.ProductionBcDataViewItems.Count > 1)
        _dualTubingBcUserControl.Initialize(_bcDataView.ProductionBcDataViewItems[1]);
    }

    /// <summary>
    /// Insert at index 1 places the second-tubing tab right after tubing 1. Add appends the annulus
    /// tab at the end, so after a hide and re-show the order is tubing 1, tubing 2, well bottom,
    /// annulus. The well-bottom tab is never removed.
    /// </summary>
    private void UpdateVisibility()
    {
      if (_conversion.FlowInAnnulus)
      {
        if (_manager.Case.Tubingstrings.Count > 1)
        {
          if (!tabControlBC.TabPages.Contains(tabPageDualProdBC))
            tabControlBC.TabPages.Insert(1, tabPageDualProdBC);
        }
        else
        {
          if (tabControlBC.TabPages.Contains(tabPageDualProdBC))
            tabControlBC.TabPages.Remove(tabPageDualProdBC);
        }
        if (!tabControlBC.TabPages.Contains(tabPageAnnulusBC))
          tabControlBC.TabPages.Add(tabPageAnnulusBC);
      }
      else
      {
        if (tabControlBC.TabPages.Contains(tabPageAnnulusBC))
          tabControlBC.TabPages.Remove(tabPageAnnulusBC);
        if (tabControlBC.TabPages.Contains(tabPageDualProdBC))
          tabControlBC.TabPages.Remove(tabPageDualProdBC);
      }
    }


    /// <summary>
    /// Relies on the selected tab's first child being the editor added in the constructor;
    /// otherwise the cast yields null.
    /// </summary>
    private BCUserControl SelectedBcControl { get { return tabControlBC.SelectedTab.Controls[0] as BCUserControl; } }

    public bool CanUndo()
    {
      return SelectedBcControl.CanUndo();
    }
    public bool CanRedo()
    {
      return SelectedBcControl.CanRedo();
    }


    public void Undo()
    {
      SelectedBcControl.Undo();
    }
    public void Redo()
    {
      SelectedBcControl.Redo();
    }

  }

}
