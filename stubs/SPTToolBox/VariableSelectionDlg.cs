// Stand-in for SPTToolBox.VariableSelectionDlg of the toolbox library (see README): check-box list of the host's output variables for one container kind.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SPTToolBox
{
    /// <summary>
    /// Lists the variables whose Flags contain the container flag (and whose Group is one of the
    /// given groups, when groups are given). SelectedVariables is the checked names joined by ", ".
    /// </summary>
    public class VariableSelectionDlg : Form
    {
        private const string Separator = ", ";

        private readonly CheckedListBox _list = new CheckedListBox();
        private HelpProvider _helpProvider;

        public VariableSelectionDlg(OutputVariableCollection variables, ushort containerFlags)
            : this(variables, containerFlags, null)
        {
        }

        public VariableSelectionDlg(OutputVariableCollection variables, ushort containerFlags, string[] groups)
        {
            Text = "Select variables";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 420);

            _list.Dock = DockStyle.Fill;
            _list.CheckOnClick = true;
            _list.IntegralHeight = false;

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 40, Width = ClientSize.Width };
            okButton.Location = new Point(ClientSize.Width - 170, 8);
            cancelButton.Location = new Point(ClientSize.Width - 88, 8);
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            Controls.Add(_list);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            var flags = (OutputVariable.ContainerFlags)containerFlags;
            foreach (var variable in variables ?? new OutputVariableCollection())
            {
                if ((variable.Flags & flags) == 0 || string.IsNullOrEmpty(variable.Name))
                {
                    continue;
                }
                if (groups != null && !groups.Contains(variable.Group, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }
                _list.Items.Add(new Item(variable.Name, variable.Description, variable.Group));
            }
        }

        public HelpProvider HelpProvider
        {
            get { return _helpProvider; }
            set
            {
                _helpProvider = value;
                if (value != null)
                {
                    value.SetShowHelp(this, true);
                }
            }
        }

        /// <summary>
        /// The checked variable names joined by ", ". Setting checks the named variables; names not
        /// in the list are kept as extra checked entries so they are not lost silently.
        /// </summary>
        public string SelectedVariables
        {
            get
            {
                return string.Join(Separator, _list.CheckedItems.Cast<Item>().Select(i => i.Name));
            }
            set
            {
                for (int i = 0; i < _list.Items.Count; i++)
                {
                    _list.SetItemChecked(i, false);
                }
                var names = (value ?? string.Empty).Split(new[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var name in names)
                {
                    int index = IndexOf(name);
                    if (index < 0)
                    {
                        index = _list.Items.Add(new Item(name, "(not in the variable list)", null));
                    }
                    _list.SetItemChecked(index, true);
                }
            }
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < _list.Items.Count; i++)
            {
                if (string.Equals(((Item)_list.Items[i]).Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private sealed class Item
        {
            public Item(string name, string description, string group)
            {
                Name = name;
                Description = description;
                Group = group;
            }

            public string Name { get; private set; }

            public string Description { get; private set; }

            public string Group { get; private set; }

            public override string ToString()
            {
                var text = Name;
                if (!string.IsNullOrEmpty(Description))
                {
                    text += " - " + Description;
                }
                if (!string.IsNullOrEmpty(Group))
                {
                    text += " (" + Group + ")";
                }
                return text;
            }
        }
    }
}
