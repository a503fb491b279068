/*
 * Lets a dialog edit a SourceInflow without touching it until the user commits. The constructor
 * deep-copies the options and every time section into a private working SourceInflow and wraps
 * each copied section in a SourceInputItem inside the undoable Items list. Option properties write
 * the copy through SetUndoable or DoUndoable, and the ListChanged handling keeps the copy's series
 * in row order. UpdateOriginal then pushes the options and fresh copies of the sections to the
 * original, and Dispose drops the subscription to client unit changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dml;
using SPTToolBox.DataViewLayer;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// The source inflow dialog's working copy of a SourceInflow: options and time series are
    /// edited (with undo) on the copy, and UpdateOriginal writes them to the original.
    /// </summary>
    public class SourceInputData : DataViewBase, IUnitTokenResolver
    {
        private readonly SourceInflow _original;
        private readonly SourceInflow _copy;
        private readonly Case _case;

        /// <summary>
        /// The original is passed by ref but only read; the caller's variable is left as it was.
        /// </summary>
        public SourceInputData(ref SourceInflow original, IUnitHandler unitHandler, Case dmlCase)
        {
            _original = original;
            _case = dmlCase;
            UnitHandler = unitHandler;
            _copy = new SourceInflow();
            CopyOptions(original, _copy);
            foreach (var section in original.SourceInflowTimeSeries)
            {
                // Sections are deep copies, so row edits never reach the original before
                // UpdateOriginal.
                _copy.SourceInflowTimeSeries.Add(Copy(section));
            }

            // Rows wrap the copy's own sections, so a cell edit writes into _copy directly. The
            // handlers are attached after the list is filled, so building it does not feed
            // OnItemsListChanged.
            Items = new UndoBindingList<SourceInputItem>(_copy.SourceInflowTimeSeries.Select(s => new SourceInputItem(s, unitHandler)), this);
            Items.AddingNew += OnAddingNewItem;
            Items.ListChanged += OnItemsListChanged;
            // This is undone in Dispose; until then the unit handler's event holds a delegate to
            // this object.
            UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        /// <summary>
        /// The time series rows of the working copy in client units.
        /// </summary>
        public UndoBindingList<SourceInputItem> Items { get; private set; }

        public bool UseDrillingFluidVisible
        {
            // Reads the case's conversion settings, not the working copy, so its value does not
            // follow UseDrillingFluid.
            get { return Conversion.UseDrillingFluid; }
        }

        public bool UseInhibitor
        {
            get { return Conversion.UseInhibitor; }
        }

        public bool UseDrillingFluid
        {
            get { return _copy.UseDrillingFluid; }
            set { SetUndoable(() => _copy.UseDrillingFluid, v => _copy.UseDrillingFluid = v, value, "UseDrillingFluid"); }
        }

        /// <summary>
        /// Mass flow with fractions; the other choice is FlowVolumetric (volume rate with ratios).
        /// </summary>
        public bool FlowMassBased
        {
            get { return _copy.FlowrateInputOption == SourceInflowInputOptionTypeDef.SIFProporties; }
            set
            {
                // Assigning false is ignored, so only the choice being turned on changes the
                // option; the paired property then reads the opposite.
                if (value)
                {
                    SetFlowrateInputOption(SourceInflowInputOptionTypeDef.SIFProporties);
                }
            }
        }

        public bool FlowVolumetric
        {
            // True for any option other than SIFProporties, not only for SIFVolume.
            get { return !FlowMassBased; }
            set
            {
                if (value)
                {
                    SetFlowrateInputOption(SourceInflowInputOptionTypeDef.SIFVolume);
                }
            }
        }

        /// <summary>
        /// Fractions per phase; the other choice is GiveTotalFraction.
        /// </summary>
        public bool GiveFraction
        {
            // FlowrateFractionOption shares its enum type with the flow option; here SIFProporties
            // selects GiveFraction and any other value selects GiveTotalFraction.
            get { return _copy.FlowrateFractionOption == SourceInflowInputOptionTypeDef.SIFProporties; }
            set
            {
                if (value)
                {
                    SetFractionOption(SourceInflowInputOptionTypeDef.SIFProporties);
                }
            }
        }

        public bool GiveTotalFraction
        {
            get { return !GiveFraction; }
            set
            {
                if (value)
                {
                    SetFractionOption(SourceInflowInputOptionTypeDef.SIFVolume);
                }
            }
        }

        public PhaseTypeDef Phase
        {
            get { return _copy.Phase; }
            set
            {
                // The old phase is captured so that undo restores it; an unchanged value adds no
                // undo entry.
                var old = _copy.Phase;
                if (old != value)
                {
                    DoUndoable(() => ApplyPhase(value), () => ApplyPhase(old));
                }
            }
        }

        /// <summary>
        /// The phase as its enum name (the phase combo box parses it back).
        /// </summary>
        public string PhaseString
        {
            get { return Phase.ToString(); }
            set
            {
                // Null or empty text is ignored. Any other text must be an exact, case-sensitive
                // enum name, or Enum.Parse throws ArgumentException.
                if (!string.IsNullOrEmpty(value))
                {
                    Phase = (PhaseTypeDef)Enum.Parse(typeof(PhaseTypeDef), value);
                }
            }
        }

        public IList<string> PhaseNames
        {
            // Enum.GetNames lists the names ordered by their underlying values.
            get { return Enum.GetNames(typeof(PhaseTypeDef)); }
        }

        /// <summary>
        /// Drilling fluid, "Label (pvtfile)".
        /// </summary>
        public string Mud
        {
            get { return _copy.Mud; }
            // Null is stored as an empty string.
            set { SetUndoable(() => _copy.Mud, v => _copy.Mud = v, value ?? string.Empty, "Mud"); }
        }

        /// <summary>
        /// The drilling fluids of the case's PVT files; a stored one no file defines stays listed.
        /// </summary>
        public IList<string> MudNames
        {
            get
            {
                // Rebuilt on every read from the case's PVT mud tags; a Mud value missing from
                // them is appended last so the current choice can still be shown.
                var names = _case.GetPvtMudTags().Select(t => t.Tag).ToList();
                if (!string.IsNullOrEmpty(Mud) && !names.Contains(Mud))
                {
                    names.Add(Mud);
                }
                return names;
            }
        }

        private O4WDataConversion Conversion
        {
            get { return _case.ApplicationData.O4WData.Conversion; }
        }

        public string ResolveUnitToken(string dataPropertyName)
        {
            // Grid columns resolve their units by data property name through the same map the rows
            // use.
            return SourceInputItem.ResolveUnitToken(dataPropertyName);
        }

        /// <summary>
        /// Writes the working copy's options and time series to the original source inflow.
        /// </summary>
        public void UpdateOriginal()
        {
            // Options are written first. The series is then replaced wholesale with new copies, so
            // the original and the working copy share no section objects and later edits in the
            // dialog leave the original alone.
            CopyOptions(_copy, _original);
            _original.SourceInflowTimeSeries.Clear();
            foreach (var section in _copy.SourceInflowTimeSeries)
            {
                _original.SourceInflowTimeSeries.Add(Copy(section));
            }
        }

        public override void Dispose()
        {
            // Detaches before the base disposes, so a later unit change no longer refreshes these
            // rows.
            UnitHandler.ClientUnitChanged -= OnClientUnitChanged;
            base.Dispose();
        }

        private static void CopyOptions(SourceInflow from, SourceInflow to)
        {
            to.UseDrillingFluid = from.UseDrillingFluid;
            to.FlowrateInputOption = from.FlowrateInputOption;
            to.FlowrateFractionOption = from.FlowrateFractionOption;
            to.Phase = from.Phase;
            to.Mud = from.Mud;
        }

        /// <summary>
        /// A deep copy of a Dml object through its public read/write properties.
        /// </summary>
        private static T Copy<T>(T source) where T : DmlObject
        {
            // Creates the runtime type rather than T, so a derived object is copied as its own
            // type; Activator needs a public parameterless constructor for it.
            var copy = (T)Activator.CreateInstance(source.GetType());
            foreach (var property in source.GetType().GetProperties())
            {
                // Read-only, write-only and indexed properties are skipped, so members reachable
                // only through a getter are not copied.
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                var value = property.GetValue(source, null);
                var dmlValue = value as DmlObject;
                // DmlObject values are copied recursively; any other value, including strings and
                // collections, is assigned as read from the source.
                property.SetValue(copy, dmlValue != null ? Copy(dmlValue) : value, null);
            }
            return copy;
        }

        private void SetFlowrateInputOption(SourceInflowInputOptionTypeDef option)
        {
            var old = _copy.FlowrateInputOption;
            // A repeated choice adds no undo entry.
            if (old != option)
            {
                DoUndoable(() => ApplyFlowrateInputOption(option), () => ApplyFlowrateInputOption(old));
            }
        }

        private void ApplyFlowrateInputOption(SourceInflowInputOptionTypeDef option)
        {
            _copy.FlowrateInputOption = option;
            // Both names are raised because each property of the pair is derived from the one
            // option.
            OnPropertyChanged("FlowMassBased");
            OnPropertyChanged("FlowVolumetric");
        }

        private void SetFractionOption(SourceInflowInputOptionTypeDef option)
        {
            var old = _copy.FlowrateFractionOption;
            if (old != option)
            {
                DoUndoable(() => ApplyFractionOption(option), () => ApplyFractionOption(old));
            }
        }

        private void ApplyFractionOption(SourceInflowInputOptionTypeDef option)
        {
            _copy.FlowrateFractionOption = option;
            // Both fraction choices read the single FractionOption, so both are refreshed.
            OnPropertyChanged("GiveFraction");
            OnPropertyChanged("GiveTotalFraction");
        }

        private void ApplyPhase(PhaseTypeDef phase)
        {
            _copy.Phase = phase;
            // PhaseString is derived from Phase, so it is refreshed too, and that happens for undo
            // as well.
            OnPropertyChanged("Phase");
            OnPropertyChanged("PhaseString");
        }

        private void OnAddingNewItem(object sender, AddingNewEventArgs e)
        {
            // Gives the grid's new row a fresh empty section; OnItemsListChanged then inserts that
            // section into the copy's series.
            e.NewObject = new SourceInputItem(new SourceInflowTimeSection(), UnitHandler);
        }

        /// <summary>
        /// Keeps the working copy's time series in the order of the rows.
        /// </summary>
        private void OnItemsListChanged(object sender, ListChangedEventArgs e)
        {
            var series = _copy.SourceInflowTimeSeries;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // ItemAdded carries the row's final index, so the section goes into the series
                    // at the same place.
                    series.Insert(e.NewIndex, Items[e.NewIndex].Section);
                    break;
                case ListChangedType.ItemDeleted:
                    // For ItemDeleted, NewIndex is the position the row had, which is also its
                    // section's position while the two lists match.
                    series.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                case ListChangedType.Reset:
                    // The series is rebuilt from the rows only when the sequence of sections
                    // differs, so a plain value edit leaves it alone.
                    if (!series.SequenceEqual(Items.Select(i => i.Section)))
                    {
                        series.Clear();
                        foreach (var item in Items)
                        {
                            series.Add(item.Section);
                        }
                    }
                    break;
            }
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            foreach (var item in Items)
            {
                // Values are stored in native units, so only the displayed client values change;
                // RefreshAll makes each row re-read them.
                item.RefreshAll();
            }
        }
    }
}
