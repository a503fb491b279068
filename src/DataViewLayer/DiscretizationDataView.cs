using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dml;
using SPT.Olga.PluginUtils;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The discretization parameters of the case per depth interval (in client units), the well
    /// id, the survey and level bands the preview chart draws, and the state of the last preview:
    /// IsDirty while the preview is outdated, and the equipment it had to move.
    /// </summary>
    public class DiscretizationDataView : DataViewBase, IUnitTokenResolver, IDataErrorInfo
    {
        private readonly PluginIdHandler _wellIdHandler;
        private Case _case;
        private DiscretizationParameterRow _defaultRow;
        private bool _isDirty = true;
        private bool _equipmentHasMoved;

        public DiscretizationDataView(IUnitHandler unitHandler, PluginIdHandler wellIdHandler)
        {
            UnitHandler = unitHandler;
            _wellIdHandler = wellIdHandler;
            EquipmentPlacements = new List<string>();
            Items = new UndoBindingList<DiscretizationDataViewItem>(null, this);
            UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        /// <summary>
        /// Shows the case's rows. A case without rows shows one row of default parameters down to
        /// the total depth; it is written to the case when first edited.
        /// </summary>
        public void Load(Case dmlCase)
        {
            Unhook();
            _case = dmlCase;
            IEnumerable<DiscretizationParameterRow> rows = Conversion.DiscretizationParameterRows;
            if (Conversion.DiscretizationParameterRows.Count == 0)
            {
                _defaultRow = new DiscretizationParameterRow { BottomDepth = dmlCase.Well.TotalDepth };
                _defaultRow.PropertyChanged += OnDefaultRowPropertyChanged;
                rows = new[] { _defaultRow };
            }
            Items = new UndoBindingList<DiscretizationDataViewItem>(rows.Select(r => new DiscretizationDataViewItem(r, UnitHandler)).ToList(), this);
            Items.AddingNew += OnAddingNewItem;
            Items.ListChanged += OnItemsListChanged;
            Conversion.PropertyChanged += OnConversionPropertyChanged;

            EquipmentPlacements.Clear();
            _equipmentHasMoved = false;
            _isDirty = true;
            ClearUndo();
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// The rows bound to the grid; adding, removing and editing rows changes the case's rows.
        /// </summary>
        public UndoBindingList<DiscretizationDataViewItem> Items { get; private set; }

        public string WellId
        {
            get { return _case == null ? string.Empty : _case.CaseDescription.WellName; }
            set
            {
                if (_case == null)
                {
                    return;
                }
                var description = _case.CaseDescription;
                SetUndoable(() => description.WellName, v => description.WellName = v, (value ?? string.Empty).Trim(), "WellId");
            }
        }

        /// <summary>True while the shown preview does not reflect the parameters.</summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }

        /// <summary>True when the last preview placed equipment more than 0.1 m from its depth.</summary>
        public bool EquipmentHasMoved
        {
            get { return _equipmentHasMoved; }
            set
            {
                if (_equipmentHasMoved != value)
                {
                    _equipmentHasMoved = value;
                    OnPropertyChanged("EquipmentHasMoved");
                }
            }
        }

        /// <summary>Descriptions of the equipment the last preview moved.</summary>
        public List<string> EquipmentPlacements { get; private set; }

        public WellHeadTypeDef WellHeadType
        {
            get { return _case.Well.WellTopology.WellHeadType; }
        }

        public double SurfaceLevel
        {
            get { return UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, _case.SurfaceLevel); }
        }

        public double MeanSeaLevel
        {
            get { return UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, _case.MeanSeaLevel); }
        }

        public double SeaBedLevel
        {
            get { return UnitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, _case.SeaBedLevel); }
        }

        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>The well id must be a valid plug-in id not used by another well.</summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "WellId" && _case != null && _wellIdHandler != null && !_wellIdHandler.IsPluginIdValid(WellId))
                {
                    return "The well ID '" + WellId + "' is not a valid label or is used by another well.";
                }
                return string.Empty;
            }
        }

        /// <summary>The survey points in client units.</summary>
        public IList<IGeometryPlotItem> GetSurvey()
        {
            if (_case == null)
            {
                return new List<IGeometryPlotItem>();
            }
            return _case.Well.Survey.SurveySection.Select(s => (IGeometryPlotItem)new GeometryPlotItem(s, UnitHandler)).ToList();
        }

        public string ResolveUnitToken(string dataPropertyName)
        {
            return DiscretizationDataViewItem.ResolveUnitToken(dataPropertyName);
        }

        public override void Dispose()
        {
            Unhook();
            UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            base.Dispose();
        }

        private O4WDataConversion Conversion
        {
            get { return _case.ApplicationData.O4WData.Conversion; }
        }

        private void Unhook()
        {
            if (_case == null)
            {
                return;
            }
            Conversion.PropertyChanged -= OnConversionPropertyChanged;
            Items.AddingNew -= OnAddingNewItem;
            Items.ListChanged -= OnItemsListChanged;
            foreach (var item in Items)
            {
                item.Detach();
            }
            if (_defaultRow != null)
            {
                _defaultRow.PropertyChanged -= OnDefaultRowPropertyChanged;
                _defaultRow = null;
            }
        }

        private void OnAddingNewItem(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new DiscretizationDataViewItem(new DiscretizationParameterRow(), UnitHandler);
        }

        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            WriteRowsToCase(false);
        }

        private void OnDefaultRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            WriteRowsToCase(true);
        }

        /// <summary>
        /// Makes the case's rows those of the grid, in the grid's order. The shown default row
        /// alone is written only once one of its values changes.
        /// </summary>
        private void WriteRowsToCase(bool defaultRowChanged)
        {
            var rows = Conversion.DiscretizationParameterRows;
            var shown = Items.Select(i => i.Row).ToList();
            var onlyDefaultRow = rows.Count == 0 && shown.Count == 1 && shown[0] == _defaultRow;
            if (rows.SequenceEqual(shown) || (onlyDefaultRow && !defaultRowChanged))
            {
                return;
            }
            rows.RaiseListChangedEvents = false;
            rows.Clear();
            foreach (var item in Items)
            {
                rows.Add(item.Row);
            }
            rows.RaiseListChangedEvents = true;
            rows.ResetBindings();
        }

        private void OnConversionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DiscretizationParameterRows")
            {
                IsDirty = true;
            }
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            foreach (var item in Items)
            {
                item.RefreshAll();
            }
        }
    }
}
