// Stand-in for the undo machinery of the toolbox library SPTToolBox.DataViewLayer (see README): a list of undo/redo action pairs.
using System;
using System.Collections.Generic;

namespace SPTToolBox.DataViewLayer
{
    /// <summary>
    /// Ordered undo/redo entries. Entries recorded while an undo or redo runs are ignored; entries
    /// recorded inside a group become one entry when the outermost group ends.
    /// </summary>
    internal sealed class UndoStack
    {
        internal sealed class Entry
        {
            public Action Undo;
            public Action Redo;
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private List<Entry> _group;
        private int _groupDepth;
        private int _position;

        public bool IsReplaying { get; private set; }

        public bool CanUndo
        {
            get { return _position > 0; }
        }

        public bool CanRedo
        {
            get { return _position < _entries.Count; }
        }

        /// <summary>Records a change that has already been made. Returns null while replaying.</summary>
        public Entry Record(Action undo, Action redo)
        {
            if (IsReplaying)
            {
                return null;
            }
            var entry = new Entry { Undo = undo, Redo = redo };
            if (_groupDepth > 0)
            {
                _group.Add(entry);
                return entry;
            }
            _entries.RemoveRange(_position, _entries.Count - _position);
            _entries.Add(entry);
            _position = _entries.Count;
            return entry;
        }

        /// <summary>Removes the entry when it is still the latest one (e.g. an added row that was cancelled).</summary>
        public bool DiscardIfLast(Entry entry)
        {
            if (entry == null || IsReplaying)
            {
                return false;
            }
            if (_groupDepth > 0)
            {
                if (_group.Count > 0 && _group[_group.Count - 1] == entry)
                {
                    _group.RemoveAt(_group.Count - 1);
                    return true;
                }
                return false;
            }
            if (_position == _entries.Count && _position > 0 && _entries[_position - 1] == entry)
            {
                _entries.RemoveAt(_position - 1);
                _position--;
                return true;
            }
            return false;
        }

        public void BeginGroup()
        {
            if (_groupDepth++ == 0)
            {
                _group = new List<Entry>();
            }
        }

        public void EndGroup()
        {
            if (_groupDepth == 0 || --_groupDepth > 0)
            {
                return;
            }
            var parts = _group;
            _group = null;
            if (parts.Count == 1)
            {
                Record(parts[0].Undo, parts[0].Redo);
            }
            else if (parts.Count > 1)
            {
                Record(
                    () =>
                    {
                        for (int i = parts.Count - 1; i >= 0; i--)
                        {
                            parts[i].Undo();
                        }
                    },
                    () =>
                    {
                        foreach (var part in parts)
                        {
                            part.Redo();
                        }
                    });
            }
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            Replay(_entries[--_position].Undo);
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            Replay(_entries[_position++].Redo);
        }

        public void Clear()
        {
            _entries.Clear();
            _position = 0;
        }

        private void Replay(Action action)
        {
            IsReplaying = true;
            try
            {
                action();
            }
            finally
            {
                IsReplaying = false;
            }
        }
    }

    /// <summary>Lets grid commands make one undo step of a multi-cell edit on a bound list.</summary>
    internal interface IUndoGroupSource
    {
        void BeginUndoGroup();
        void EndUndoGroup();
    }
}
