/*
 * Shows the repository's tubular component types in a read-only grid and keeps no undo or redo
 * history.
 */
namespace O4W
{
    public partial class Repository : System.Windows.Forms.UserControl, IO4WControl
    {
        internal Repository(ControlHandler controlHandler)
        {
            InitializeComponent();
            ControlHandler.SetCommonProperties(this.repositoryView);
            // Must follow InitializeComponent, which creates the binding source; the live list
            // then replaces its design-time type.
            this.tubularComponentTypeBindingSource.DataSource = controlHandler.Manager.Repository.TubularComponents;
            Manager.SetHelpPage(this, @"How_to_use/Casing/Material_Libraries.htm");
        }

        public bool CanUndo()
        {
            // The grid is read-only, so nothing here is undoable.
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
    }
}
