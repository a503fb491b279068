// Stand-in for SPTToolBox.DataViewLayer.DataViewBase of the toolbox library (see README): base of the project's data views (change notification, unit handler, undo/redo, unit change from grid menus).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using UnitConversion;

namespace SPTToolBox.DataViewLayer
{
    public abstract class DataViewBase : INotifyPropertyChanged, IDisposable
    {
        private readonly UndoStack _undoStack = new UndoStack();

        public event PropertyChangedEventHandler PropertyChanged;

        public IUnitHandler UnitHandler { get; protected set; }

        internal UndoStack UndoStack
        {
            get { return _undoStack; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Makes a change and records it.</summary>
        protected void DoUndoable(Action redo, Action undo)
        {
            redo();
            _undoStack.Record(undo, redo);
        }

        /// <summary>
        /// Sets a property through its setter when the value differs, raises PropertyChanged and records the change.
        /// Returns false when the value was already equal.
        /// </summary>
        protected bool SetUndoable<T>(Func<T> getter, Action<T> setter, T value, string propertyName)
        {
            T old = getter();
            if (Equals(old, value))
            {
                return false;
            }
            DoUndoable(
                () =>
                {
                    setter(value);
                    OnPropertyChanged(propertyName);
                },
                () =>
                {
                    setter(old);
                    OnPropertyChanged(propertyName);
                });
            return true;
        }

        /// <summary>Changes recorded between BeginUndoGroup and EndUndoGroup are undone as one step.</summary>
        protected void BeginUndoGroup()
        {
            _undoStack.BeginGroup();
        }

        protected void EndUndoGroup()
        {
            _undoStack.EndGroup();
        }

        protected void ClearUndo()
        {
            _undoStack.Clear();
        }

        public virtual bool CanUndo()
        {
            return _undoStack.CanUndo;
        }

        public virtual bool CanRedo()
        {
            return _undoStack.CanRedo;
        }

        public virtual void Undo()
        {
            _undoStack.Undo();
        }

        public virtual void Redo()
        {
            _undoStack.Redo();
        }

        public virtual void Dispose()
        {
            _undoStack.Clear();
            PropertyChanged = null;
        }

        /// <summary>
        /// Selects <paramref name="unit"/> for <paramref name="token"/> in the unit handler of the view behind
        /// <paramref name="dataSource"/>: a view, or a BindingSource chain that ends at one.
        /// </summary>
        public static void ChangeUnit(string unit, string token, object dataSource)
        {
            var unitHandler = FindUnitHandler(dataSource, 0);
            if (unitHandler != null)
            {
                unitHandler.SetSelectedUnit(token, unit);
            }
        }

        private static IUnitHandler FindUnitHandler(object source, int depth)
        {
            if (source == null || source is Type || depth > 16)
            {
                return null;
            }
            var view = source as DataViewBase;
            if (view != null && view.UnitHandler != null)
            {
                return view.UnitHandler;
            }
            var handler = source as IUnitHandler;
            if (handler != null)
            {
                return handler;
            }
            foreach (var property in source.GetType().GetProperties())
            {
                if (property.Name == "UnitHandler" && typeof(IUnitHandler).IsAssignableFrom(property.PropertyType)
                    && property.GetIndexParameters().Length == 0)
                {
                    var found = (IUnitHandler)property.GetValue(source, null);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            var bindingSource = source as BindingSource;
            if (bindingSource != null)
            {
                // The chain of data sources leads to the view; a list of views falls back to the current item.
                return FindUnitHandler(bindingSource.DataSource, depth + 1)
                    ?? (bindingSource.Count > 0 ? FindUnitHandler(bindingSource.Current, depth + 1) : null);
            }
            return null;
        }
    }
}
