/*
 * Turns the manager's current case into model commands and sends them through the manager's
 * callback, or builds a well geometry for preview without changing the model. Apply first needs a
 * callback and a valid well ID, then asks before overwriting outside changes. It then stops both
 * listeners, removes this instance's objects, applies freshly built commands and restarts the
 * listeners. Errors become a report through the manager and, when asked for, a message box.
 */
namespace O4W.ModelGeneration
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DmlToOlga;
    using OLGACustomProperty;

    public class OlgaModelGenerator : IOlgaModelUpdater
    {
        /// <summary>
        /// All state comes from this shared manager and none is kept here, so each call reads its
        /// current case, options, listeners and callback.
        /// </summary>
        private readonly Manager _manager;

        public OlgaModelGenerator(Manager manager)
        {
            _manager = manager;
        }

        public bool Apply(bool displayFailurePopup = true)
        {
            return BuildAndSendCommands(displayFailurePopup);
        }

        /// <summary>
        /// Returns null when conversion throws, after the error has been reported, so callers must
        /// handle a null geometry.
        /// </summary>
        public WellGeometry Preview(bool displayFailurePopup = true)
        {
            try
            {
                DmlToOlgaConverter converter = new DmlToOlgaConverter(_manager.OlgaVersion, _manager.Options, _manager.UnitHandler, _manager.Case, new ReportMessage(_manager.UnitHandler, _manager.Feedback), _manager.Label);
                return converter.Preview();
            }
            catch (Exception exception)
            {
                string message = Properties.Resources.Error2 + Manager.GetExceptionMsg(exception);
                if (displayFailurePopup)
                {
                    string caption = "Well Editor [" + _manager.Label + "]";
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                _manager.ReportSomething(Report_e.Error, 2, message);
            }
            return null;
        }

        private bool BuildAndSendCommands(bool displayFailurePopup)
        {
            // With no callback there is nowhere to send commands, so this returns false with no
            // popup and no report.
            if (_manager.Callback == null)
            {
                return false;
            }

            try
            {
                string caption = "Well Editor [" + _manager.CurrentPluginLabel + "]";
                // This message box is shown even when displayFailurePopup is false, and the case
                // is not passed to ReportSomething.
                if (!_manager.WellIdHandler.IsPluginIdValid(_manager.Case.CaseDescription.WellName))
                {
                    var message = "The well ID [" + _manager.Case.CaseDescription.WellName + "] is not unique.";
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // If the model was modified outside the editor, ask the user if he wants to proceed
                var proceed = !_manager.OlgaModelListener.IsModified ||
                              MessageBox.Show("The model has been changed outside the Well editor. Do you want to overwrite these changes?",
                                              caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;

                // When the user answers No, control falls through to the final return false.
                if (proceed)
                {
                    return ConvertToOlgaModel();
                }
            }
            catch (Exception exception)
            {
                string message = Properties.Resources.Error2 + Manager.GetExceptionMsg(exception);
                if (displayFailurePopup)
                {
                    string caption = "Well Editor [" + _manager.Label + "]";
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                _manager.ReportSomething(Report_e.Error, 2, message);
            }

            return false;
        }

        private bool ConvertToOlgaModel()
        {
            // The listeners are stopped while this editor removes and rebuilds its own objects, so
            // that its own edits are not picked up as outside changes. They are restarted after
            // the undo/redo buffer is cleared; when any of these steps throws, the model listener
            // is restarted and the case stays modified, as no model was generated from it.
            _manager.OlgaModelListener.Stop();
            _manager.DmlListener.Stop();

            bool result;
            try
            {
                // This instance's existing objects are removed first, so the rebuilt set below
                // replaces them.
                _manager.Callback.RemoveObjects(_manager.InstanceID);
                // The callback's own result becomes the result of Apply.
                result = _manager.Callback.Apply(BuildCommands());
                // This is set only after the new objects are in the case, from whether this
                // instance's object is the only one there.
                _manager.UseVerticalLayout = _manager.IsTheOnlyObjectInTheCase;
                _manager.Callback.ClearUndoRedoBuffer();
            }
            catch
            {
                _manager.OlgaModelListener.Start();
                _manager.DmlListener.IsModified = true;
                // The rethrown exception reaches the catch in BuildAndSendCommands, which reports
                // it and returns false.
                throw;
            }

            _manager.OlgaModelListener.Start();
            _manager.DmlListener.Start();
            return result;
        }

        private OLGACustomProperty.Command.Commands BuildCommands()
        {
            // Commands carry the same instance ID that RemoveObjects uses above.
            OLGACustomProperty.Command.Commands commands = new OLGACustomProperty.Command.Commands(_manager.InstanceID);
            // The converter is disposed on leaving this block, once every builder has run. The
            // filled commands object is returned after that.
            using (DmlToOlgaConverter converter = new DmlToOlgaConverter(_manager.OlgaVersion, _manager.Options, _manager.UnitHandler, _manager.Case, new ReportMessage(_manager.UnitHandler, _manager.Feedback), _manager.Label))
            {
                List<SPTToolBox.ICommandBuilder> commandBuilders = converter.Convert();
                // One tag object is passed to every builder and then to the external connection
                // handler, which runs last.
                Tag tag = new Tag { TagDictionary = new Dictionary<string, string>() };
                foreach (SPTToolBox.ICommandBuilder builder in commandBuilders)
                {
                    builder.BuildCommands(_manager.UnitHandler, tag, true, commands);
                }
                _manager.ExternalConnectionHandler.BuildCommands(_manager.UnitHandler, tag, true, commands);
            }
            return commands;
        }
    }
}
