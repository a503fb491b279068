using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dml;
using SPT.Olga.PluginUtils;
using SPTToolBox.DataViewLayer;
using UnitConversion;
using Settings = O4W.UserSettings.Settings;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The case description (well name, field, author, description) and the case options (steady state,
    /// inhibitor, drilling fluid, flow in annulus) of the Case definition page. Edits go to the Dml case
    /// and can be undone.
    /// </summary>
    public class CaseDefDataView : DataViewBase, IDataErrorInfo
    {
        private static readonly string[] LineBreaks = { "\r\n", "\n", "\r" };

        private readonly Settings _settings;
        private readonly PluginIdHandler _wellIdHandler;
        private Case _case;

        public CaseDefDataView(IUnitHandler unitHandler, Settings settings, PluginIdHandler wellIdHandler)
        {
            UnitHandler = unitHandler;
            _settings = settings;
            _wellIdHandler = wellIdHandler;
        }

        /// <summary>Gives the XML of the current well, as the manager saves it (set by the page).</summary>
        internal Func<string> WellXml { get; set; }

        public void Load(Case dmlCase)
        {
            _case = dmlCase;
            ClearUndo();
            OnPropertyChanged(string.Empty);
        }

        private CaseDescription CaseDescription
        {
            get { return _case.CaseDescription; }
        }

        private O4WDataConversion Conversion
        {
            get { return _case.ApplicationData.O4WData.Conversion; }
        }

        /// <summary>The well name of the case; it is the plug-in label when valid.</summary>
        public string WellId
        {
            get { return _case == null ? string.Empty : CaseDescription.WellName; }
        }

        public string WellDisplayName
        {
            get { return WellId; }
            set
            {
                var name = (value ?? string.Empty).Trim();
                Change(() => CaseDescription.WellName, v => CaseDescription.WellName = v, name, "WellDisplayName", "WellId");
            }
        }

        public string FieldName
        {
            get { return _case == null ? string.Empty : CaseDescription.FieldName; }
            set { Change(() => CaseDescription.FieldName, v => CaseDescription.FieldName = v, value ?? string.Empty, "FieldName"); }
        }

        public string CreatorName
        {
            get { return _case == null ? string.Empty : CaseDescription.CreatorName; }
            set { Change(() => CaseDescription.CreatorName, v => CaseDescription.CreatorName = v, value ?? string.Empty, "CreatorName"); }
        }

        /// <summary>The description as lines (bound to TextBox.Lines); stored as one text in the case.</summary>
        public string[] Description
        {
            get
            {
                var text = _case == null ? null : CaseDescription.Description;
                return string.IsNullOrEmpty(text) ? new string[0] : text.Split(LineBreaks, StringSplitOptions.None);
            }
            set
            {
                var text = string.Join(Environment.NewLine, value ?? new string[0]);
                Change(() => string.Join(Environment.NewLine, Description), v => CaseDescription.Description = v, text, "Description");
            }
        }

        public string WellLibraryLocation
        {
            get { return _settings == null ? string.Empty : _settings.WellLibraryLocation; }
            set
            {
                if (_settings != null && _settings.WellLibraryLocation != value)
                {
                    _settings.WellLibraryLocation = value;
                    OnPropertyChanged("WellLibraryLocation");
                }
            }
        }

        /// <summary>Dual tubing needs annulus flow: while a redo has turned the flow off before the second string goes, there is none to confirm.</summary>
        public bool IsDualTubing
        {
            get { return FlowInAnnulus && _case.Well.Tubing.Count > 1; }
        }

        public bool UseSteadyState
        {
            get { return _case != null && Conversion.UseSteadyStateCalc; }
            set { Change(() => Conversion.UseSteadyStateCalc, v => Conversion.UseSteadyStateCalc = v, value, "UseSteadyState"); }
        }

        /// <summary>
        /// Turning flow in the annulus off keeps only the first tubing string (dual tubing needs an annulus
        /// flow path); undo brings the removed strings back with their per-tubing data.
        /// </summary>
        public bool FlowInAnnulus
        {
            get { return _case != null && Conversion.FlowInAnnulus; }
            set
            {
                if (value == FlowInAnnulus)
                {
                    return;
                }
                BeginUndoGroup();
                try
                {
                    // The option changes first, so pages that follow the tubing strings see that
                    // the second string goes with the annulus flow.
                    Change(() => Conversion.FlowInAnnulus, v => Conversion.FlowInAnnulus = v, value,
                        "FlowInAnnulus", "FlowInAnnulusReadOnly", "NotFlowInAnnulus", "IsDualTubing");
                    if (!value)
                    {
                        while (_case.Well.Tubing.Count > 1)
                        {
                            RemoveTubing(_case.Well.Tubing.Count - 1);
                        }
                    }
                }
                finally
                {
                    EndUndoGroup();
                }
            }
        }

        public bool FlowInAnnulusReadOnly
        {
            get { return FlowInAnnulus; }
        }

        public bool NotFlowInAnnulus
        {
            get { return !FlowInAnnulus; }
        }

        /// <summary>
        /// Sets drilling fluid on or off. The check box shows UseDrillingFluidOneWayBinding and is refreshed on
        /// every set, so a declined turn-off (set back to true) puts the tick back.
        /// </summary>
        public bool UseDrillingFluid
        {
            get { return _case != null && Conversion.UseDrillingFluid; }
            set
            {
                if (!Change(() => Conversion.UseDrillingFluid, v => Conversion.UseDrillingFluid = v, value,
                    "UseDrillingFluid", "UseDrillingFluidOneWayBinding"))
                {
                    OnPropertyChanged("UseDrillingFluidOneWayBinding");
                }
            }
        }

        public bool UseDrillingFluidOneWayBinding
        {
            get { return UseDrillingFluid; }
        }

        public bool UseInhibitor
        {
            get { return _case != null && Conversion.UseInhibitor; }
            set { Change(() => Conversion.UseInhibitor, v => Conversion.UseInhibitor = v, value, "UseInhibitor"); }
        }

        public bool Meg
        {
            get { return IsInhibitor(InhibitorTypeDef.MEG); }
            set { SetInhibitor(InhibitorTypeDef.MEG, value); }
        }

        public bool MeOH
        {
            get { return IsInhibitor(InhibitorTypeDef.MEOH); }
            set { SetInhibitor(InhibitorTypeDef.MEOH, value); }
        }

        public bool EtOH
        {
            get { return IsInhibitor(InhibitorTypeDef.ETOH); }
            set { SetInhibitor(InhibitorTypeDef.ETOH, value); }
        }

        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>The well name must be a valid plug-in id not used by another well.</summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "WellDisplayName" && _case != null && _wellIdHandler != null && !_wellIdHandler.IsPluginIdValid(WellId))
                {
                    return "The well name '" + WellId + "' is not a valid label or is used by another well.";
                }
                return string.Empty;
            }
        }

        private bool IsInhibitor(InhibitorTypeDef inhibitor)
        {
            return _case != null && Conversion.Inhibitor == inhibitor;
        }

        private void SetInhibitor(InhibitorTypeDef inhibitor, bool value)
        {
            // Radio buttons: only the one turned on picks the inhibitor; the others' "off" is ignored.
            if (value)
            {
                Change(() => Conversion.Inhibitor, v => Conversion.Inhibitor = v, inhibitor, "Meg", "MeOH", "EtOH");
            }
        }

        /// <summary>Removes a tubing string; undo inserts it again and puts back its entries of the per-tubing lists.</summary>
        private void RemoveTubing(int index)
        {
            var tubings = _case.Well.Tubing;
            var tubing = tubings[index];
            var perTubingLists = new List<IList>
            {
                _case.Production.ProductionBoundaryCondition,
                _case.Production.ProductionFluidTag,
                _case.Operation.StartupConditions.DrillstringConditions,
                _case.TemperatureProperties.TubingTemperature
            };
            var entries = perTubingLists.Select(list => index < list.Count ? list[index] : null).ToList();
            DoUndoable(
                () => tubings.RemoveAt(index),
                () =>
                {
                    tubings.Insert(index, tubing);
                    for (int i = 0; i < perTubingLists.Count; i++)
                    {
                        if (entries[i] != null && index < perTubingLists[i].Count)
                        {
                            perTubingLists[i].RemoveAt(perTubingLists[i].Count - 1);
                            perTubingLists[i].Insert(index, entries[i]);
                        }
                    }
                    OnPropertyChanged("IsDualTubing");
                });
        }

        /// <summary>Writes a value into the case when it differs and records the change; returns false when equal.</summary>
        private bool Change<T>(Func<T> getter, Action<T> setter, T value, params string[] propertyNames)
        {
            if (_case == null)
            {
                return false;
            }
            var old = getter();
            if (EqualityComparer<T>.Default.Equals(old, value))
            {
                return false;
            }
            DoUndoable(
                () =>
                {
                    setter(value);
                    Notify(propertyNames);
                },
                () =>
                {
                    setter(old);
                    Notify(propertyNames);
                });
            return true;
        }

        private void Notify(IEnumerable<string> propertyNames)
        {
            foreach (var name in propertyNames)
            {
                OnPropertyChanged(name);
            }
        }
    }
}
