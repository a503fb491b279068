/*
 * Exposes the three variable-name lists of an Observations object as editable text. Load points
 * the view at the lists and clears undo. Each getter joins a list with ", ", and each setter
 * splits the typed text and drops case-insensitive duplicates; if the result differs, it replaces
 * the list's contents through DoUndoable so that undo puts the earlier names back.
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
    /// The profile, trend and output variable lists of the case's observations, each shown as one text of
    /// names separated by ", " (as the variable selection dialog gives them). Edits can be undone.
    /// </summary>
    public class SimulationDataView : DataViewBase
    {
        private const string Separator = ", ";
        /// <summary>
        /// Any of these characters splits names while parsing, so a name cannot contain a space,
        /// comma or semicolon; joining uses Separator only.
        /// </summary>
        private static readonly char[] NameSeparators = { ',', ';', ' ', '\t', '\r', '\n' };

        private Observations _observations;

        public SimulationDataView(IUnitHandler unitHandler)
        {
            UnitHandler = unitHandler;
        }

        public void Load(Observations observations)
        {
            _observations = observations;
            // Undo entries from an earlier Load refer to the lists of the old observations, so
            // they are dropped.
            ClearUndo();
            OnPropertyChanged(string.Empty);
        }

        public string ProfileVarsString
        {
            get { return ToText(_observations == null ? null : _observations.ProfileVariable); }
            set { SetList(_observations.ProfileVariable, value, "ProfileVarsString"); }
        }

        public string TrendVarsString
        {
            get { return ToText(_observations == null ? null : _observations.TrendVariable); }
            set { SetList(_observations.TrendVariable, value, "TrendVarsString"); }
        }

        public string OutputVarsString
        {
            get { return ToText(_observations == null ? null : _observations.OutputVariable); }
            set { SetList(_observations.OutputVariable, value, "OutputVarsString"); }
        }

        private static string ToText(IEnumerable<string> names)
        {
            return names == null ? string.Empty : string.Join(Separator, names);
        }

        /// <summary>Replaces the list's names by those in the text (duplicates dropped); undo restores the old names.</summary>
        private void SetList(BindingList<string> list, string text, string propertyName)
        {
            // For example, "A, b;a  C" splits into A, b, a and C, and Distinct keeps the first of
            // each spelling, giving A, b, C.
            var names = (text ?? string.Empty).Split(NameSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var old = list.ToList();
            // This comparison is case-sensitive and ordered, so changing only the case or the
            // order of names is still an undoable edit.
            if (old.SequenceEqual(names))
            {
                return;
            }
            DoUndoable(() => Fill(list, names, propertyName), () => Fill(list, old, propertyName));
        }

        private void Fill(BindingList<string> list, IEnumerable<string> names, string propertyName)
        {
            list.Clear();
            foreach (var name in names)
            {
                list.Add(name);
            }
            OnPropertyChanged(propertyName);
        }
    }
}
