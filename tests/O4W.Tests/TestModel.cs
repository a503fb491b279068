using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OLGACustomProperty.Command;

namespace O4W.Tests
{
    /// <summary>
    /// The pages and the applied model of the started plug-in, and readers of its commands.
    /// </summary>
    internal static class TestModel
    {
        /// <summary>
        /// The page of a type the control handler built.
        /// </summary>
        public static T Page<T>(Manager manager) where T : Control
        {
            return manager.ControlHandler.TabControlContainer.TabControl.TabPages.Cast<TabPage>()
                .SelectMany(p => p.Controls.Cast<Control>()).OfType<T>().Single();
        }

        /// <summary>
        /// Answers the next modal message box (e.g. Manager's "Overwrite existing well input?") with the given button.
        /// </summary>
        public static Timer AnswerNextMessageBox(DialogResult answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    timer.Stop();
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Generates the model through the plug-in's OlgaModelGenerator and returns the batch the host kept for it.
        /// </summary>
        public static Commands Generate(TestHost host)
        {
            Xunit.Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
            return host.Callback.Model.Batches.Single(b => b.OwnerId == host.Manager.InstanceID);
        }

        /// <summary>
        /// The tags of the keywords or network components of a type, in creation order.
        /// </summary>
        public static List<string> TagsOf(Commands commands, string type)
        {
            return commands.Items.Where(i => (i.Kind == CommandKind.AddKeyword || i.Kind == CommandKind.AddNC) && i.Type == type)
                .Select(i => i.Tag).ToList();
        }

        /// <summary>
        /// The last value set for a key of an object, or null.
        /// </summary>
        public static CommandItem KeyOf(Commands commands, string tag, string key)
        {
            return commands.Items.LastOrDefault(i => i.Kind == CommandKind.SetKey && i.Tag == tag && i.Key == key);
        }

        /// <summary>
        /// A private field of a page or control, as its own code sees it.
        /// </summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string ValueOf(Commands commands, string tag, string key)
        {
            var item = KeyOf(commands, tag, key);
            return item == null ? null : string.Join(",", item.Values);
        }
    }

    /// <summary>
    /// Compares doubles to a relative tolerance.
    /// </summary>
    internal sealed class ToleranceComparer : IEqualityComparer<double>
    {
        private readonly double _tolerance;

        public ToleranceComparer(double tolerance)
        {
            _tolerance = tolerance;
        }

        public bool Equals(double x, double y)
        {
            return Math.Abs(x - y) <= _tolerance * Math.Max(1, Math.Abs(x));
        }

        public int GetHashCode(double value)
        {
            return 0;
        }
    }
}
