// Stand-in for SPTToolBox.DataViewLayer.UndoBindingList<T> of the toolbox library (see README): a BindingList that records adds, removals and item property edits for undo/redo.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SPTToolBox.DataViewLayer
{
    /// <summary>
    /// Records inserts, removals, replacements and edits of writable properties of items that
    /// implement INotifyPropertyChanged. With an owner view, the steps go to the owner's undo stack,
    /// so the view's Undo/Redo covers the list too.
    /// </summary>
    public class UndoBindingList<T> : BindingList<T>, IUndoGroupSource
    {
        private readonly UndoStack _undoStack;
        private readonly Dictionary<object, Dictionary<string, object>> _snapshots =
            new Dictionary<object, Dictionary<string, object>>(ReferenceComparer.Instance);
        private UndoStack.Entry _lastAddEntry;
        private object _lastAddedItem;

        public UndoBindingList()
            : this(null, null)
        {
        }

        public UndoBindingList(IEnumerable<T> items)
            : this(items, null)
        {
        }

        public UndoBindingList(IEnumerable<T> items, DataViewBase undoOwner)
        {
            _undoStack = undoOwner != null ? undoOwner.UndoStack : new UndoStack();
            if (items != null)
            {
                // The initial content is not an undoable change.
                foreach (var item in items)
                {
                    base.InsertItem(Count, item);
                    Hook(item);
                }
            }
        }

        public bool CanUndo()
        {
            return _undoStack.CanUndo;
        }

        public bool CanRedo()
        {
            return _undoStack.CanRedo;
        }

        public void Undo()
        {
            _undoStack.Undo();
        }

        public void Redo()
        {
            _undoStack.Redo();
        }

        public void BeginUndoGroup()
        {
            _undoStack.BeginGroup();
        }

        public void EndUndoGroup()
        {
            _undoStack.EndGroup();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Hook(item);
            var entry = _undoStack.Record(() => RemoveAt(index), () => Insert(index, item));
            _lastAddEntry = entry;
            _lastAddedItem = item;
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            Unhook(item);
            // Removing the row that was just added (a cancelled new grid row) leaves no trace.
            if (_lastAddEntry != null && ReferenceEquals(_lastAddedItem, item) && _undoStack.DiscardIfLast(_lastAddEntry))
            {
                _lastAddEntry = null;
                _lastAddedItem = null;
                return;
            }
            _undoStack.Record(() => Insert(index, item), () => RemoveAt(index));
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            Unhook(old);
            Hook(item);
            _undoStack.Record(() => this[index] = old, () => this[index] = item);
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items)
            {
                Unhook(item);
            }
            if (items.Count == 0)
            {
                return;
            }
            _undoStack.Record(
                () =>
                {
                    foreach (var item in items)
                    {
                        Add(item);
                    }
                },
                Clear);
        }

        private void Hook(T item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying == null)
            {
                return;
            }
            notifying.PropertyChanged -= OnItemPropertyChanged;
            notifying.PropertyChanged += OnItemPropertyChanged;
            _snapshots[item] = TakeSnapshot(item);
        }

        private void Unhook(T item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying == null || Contains(item))
            {
                return;
            }
            notifying.PropertyChanged -= OnItemPropertyChanged;
            _snapshots.Remove(item);
        }

        private static Dictionary<string, object> TakeSnapshot(object item)
        {
            var values = new Dictionary<string, object>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
            {
                if (!property.IsReadOnly)
                {
                    values[property.Name] = property.GetValue(item);
                }
            }
            return values;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dictionary<string, object> snapshot;
            if (!_snapshots.TryGetValue(sender, out snapshot))
            {
                return;
            }
            var property = string.IsNullOrEmpty(e.PropertyName) ? null : TypeDescriptor.GetProperties(sender).Find(e.PropertyName, false);
            if (property == null || property.IsReadOnly || !snapshot.ContainsKey(property.Name))
            {
                // Not a single writable property: only refresh what later edits compare with.
                _snapshots[sender] = TakeSnapshot(sender);
                return;
            }
            object oldValue = snapshot[property.Name];
            object newValue = property.GetValue(sender);
            if (Equals(oldValue, newValue))
            {
                return;
            }
            snapshot[property.Name] = newValue;
            _undoStack.Record(() => property.SetValue(sender, oldValue), () => property.SetValue(sender, newValue));
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
