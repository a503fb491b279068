// Host stand-in: the host services (ICallback) the plug-in calls; prints what it is asked and keeps the applied model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using O4W;
using OLGACustomProperty;
using OLGACustomProperty.Command;
using Prism.Events;
using SPT.Olga.Contract.DomainModel;
using SPT.Olga.Contract.DomainModel.Events;
using SPT.Olga.Contract.Oml;

namespace Host
{
    public class HostCallback : ICallback
    {
        private readonly HostModel _model;
        private readonly ResultFiles _results;

        public HostCallback(string caseFolder, HostModel model)
        {
            _model = model;
            string folder = Path.GetFullPath(caseFolder).TrimEnd(Path.DirectorySeparatorChar);
            OLGACasePath = folder + Path.DirectorySeparatorChar;
            OLGACaseName = string.IsNullOrEmpty(Path.GetFileName(folder)) ? "case" : Path.GetFileName(folder);
            UserAppDataPath = Path.Combine(folder, "userdata");
            Directory.CreateDirectory(UserAppDataPath);
            OlgaOptions = new System.Xml.Linq.XElement("Options",
                new System.Xml.Linq.XElement("OPUSSimulator",
                    new System.Xml.Linq.XElement("File",
                        new System.Xml.Linq.XAttribute("Default", "-1"),
                        new System.Xml.Linq.XAttribute("Path", Path.Combine(folder, "simulator", "opi.exe"))))).ToString();
            DefaultUnitSet = Environment.GetEnvironmentVariable("O4W_UNITSET") == "OilField"
                ? DefaultUnitSet_e.OilField
                : DefaultUnitSet_e.SI;
            _results = new ResultFiles(Path.Combine(OLGACasePath, OLGACaseName + ".tpl"),
                Path.Combine(OLGACasePath, OLGACaseName + ".ppl"));
        }

        /// <summary>The one plug-in instance of this case.</summary>
        public Manager Plugin { get; set; }

        /// <summary>The event aggregator handed to the plug-in; the host publishes its model changes on it.</summary>
        public IEventAggregator Events { get; } = new EventAggregator();

        /// <summary>Other composite objects of the case, beside the plug-in.</summary>
        public List<IComposite> OtherPlugins { get; } = new List<IComposite>();

        /// <summary>Raised when the plug-in asks the host to re-read its label.</summary>
        public event EventHandler LabelFlagged;

        public string UserAppDataPath { get; }

        public string OLGACasePath { get; }

        public string OLGACaseName { get; }

        public string OLGACaseRulesId
        {
            get { return "rules-1"; }
        }

        public string OlgaOptions { get; }

        public DefaultUnitSet_e DefaultUnitSet { get; private set; }

        /// <summary>The host's model: the applied command batches.</summary>
        public HostModel Model
        {
            get { return _model; }
        }

        public string WellFile
        {
            get { return Path.Combine(OLGACasePath, OLGACaseName + ".well.xml"); }
        }

        public string ModelFile
        {
            get { return Path.Combine(OLGACasePath, OLGACaseName + ".model.txt"); }
        }

        /// <summary>The file beside a saved well that holds the plug-in's instance id.</summary>
        public static string InstanceIdFile(string wellFile)
        {
            return wellFile + ".guid";
        }

        public IEnumerable<string> TrendPlotOutputVariables
        {
            get { return _results.TrendVariables(); }
        }

        public IEnumerable<string> ProfilePlotOutputVariables
        {
            get { return _results.ProfileVariables(); }
        }

        public IEnumerable<double> ProfileTimeValues
        {
            get { return _results.ProfileTimes(); }
        }

        public IEnumerable<string> TimeUnits
        {
            get { return new[] { "s", "min", "h", "d" }; }
        }

        public IEnumerable<string> DepthUnits
        {
            get { return new[] { "m", "ft" }; }
        }

        public void FlagDirty(Tag_e what)
        {
            Console.WriteLine("FlagDirty " + what);
            if (what == Tag_e.OLGA_TAG_TREE_LABEL && LabelFlagged != null)
                LabelFlagged(this, EventArgs.Empty);
        }

        public bool OlgaCommand(OlgaCmd_e cmd)
        {
            Console.WriteLine("OlgaCommand " + cmd);
            if (cmd == OlgaCmd_e.OLGA_CMD_SAVE || cmd == OlgaCmd_e.OLGA_CMD_SAVEAS)
            {
                File.WriteAllText(WellFile, Plugin.PersistantXML);
                File.WriteAllText(InstanceIdFile(WellFile), Plugin.InstanceID.ToString());
                Console.WriteLine("Saved " + WellFile);
            }
            return true;
        }

        public bool GetProfileData(string name, double time, bool useMeasuredDepth, ref List<float> x, ref List<float> y)
        {
            bool found = _results.ProfileData(name, time, useMeasuredDepth, x, y);
            Console.WriteLine("GetProfileData " + name + " at " + time + ": " + (found ? x.Count + " points" : "no data"));
            return found;
        }

        public bool GetTrendData(string name, ref List<float> x, ref List<float> y)
        {
            bool found = _results.TrendData(name, x, y);
            Console.WriteLine("GetTrendData " + name + ": " + (found ? x.Count + " points" : "no data"));
            return found;
        }

        public IEnumerable<IComposite> GetAllCompositePlugins()
        {
            return new IComposite[] { Plugin }.Concat(OtherPlugins);
        }

        public void RemoveObjects(Guid ownerId)
        {
            Console.WriteLine("RemoveObjects " + ownerId);
            _model.Remove(ownerId);
            WriteModel();
        }

        /// <summary>Adds the batch to the model and writes the whole model as text.</summary>
        public bool Apply(Commands cmds)
        {
            Console.WriteLine("Apply " + cmds.Items.Count + " commands of " + cmds.OwnerId);
            _model.Add(cmds);
            Console.Write(WriteModel());
            Console.WriteLine("Model written to " + ModelFile);
            return true;
        }

        private string WriteModel()
        {
            string text = string.Concat(_model.Batches.Select(b => b.ToText()));
            File.WriteAllText(ModelFile, text);
            return text;
        }

        /// <summary>The host's user picks an object of the model to see it in its editor.</summary>
        public void ShowObject(ModelObject obj)
        {
            string element = obj.Item.Kind == CommandKind.AddNC ? "NC" : "Keyword";
            var args = new FocusEventArgs("<" + element + "><Type>" + obj.Item.Type + "</Type></" + element + ">");
            Console.WriteLine("Raise FocusObject " + args.ObjectXML);
            if (FocusObject != null)
                FocusObject(this, args);
        }

        /// <summary>The host's user sets a key of an object outside its editor.</summary>
        public void ChangeOutside(ModelObject obj, string key, string value)
        {
            obj.Batch.SetKey(obj.Item.Tag, key, value);
            WriteModel();
            Console.WriteLine("Publish NodeChangedEvent " + obj + " " + key + "=" + value);
            Events.GetEvent<NodeChangedEvent>().Publish(new NodeChangedEventArgs(obj.Batch.OwnerId.ToString(), OLGACaseRulesId));
        }

        /// <summary>The host's user adds a keyword under an object outside its editor; the new one has the same owner.</summary>
        public void AddOutside(ModelObject parent, string keyword)
        {
            parent.Batch.AddKeyord(keyword, true, parent.Item.Tag);
            WriteModel();
            Console.WriteLine("Publish OmlObjectAddedEvent " + keyword + " under " + parent);
            Events.GetEvent<OmlObjectAddedEvent>().Publish(
                new OmlObjectAddedEventArgs(new OmlCompositeAdded(parent.Batch.OwnerId.ToString()), OLGACaseRulesId));
        }

        /// <summary>The host's user deletes an object outside its editor.</summary>
        public void DeleteOutside(ModelObject obj)
        {
            obj.Batch.RemoveObject(obj.Item.Tag);
            WriteModel();
            Console.WriteLine("Publish NodeDeletedEvent " + obj);
            Events.GetEvent<NodeDeletedEvent>().Publish(new NodeDeletedEventArgs(obj.Batch.OwnerId.ToString(), OLGACaseRulesId));
        }

        public void ClearUndoRedoBuffer()
        {
            Console.WriteLine("ClearUndoRedoBuffer");
        }

        public void Report(Report_e type, int id, string message)
        {
            Console.WriteLine("Report " + type + " " + id + " " + message);
        }

        public event EventHandler FocusLost;

        public event EventHandler<FocusEventArgs> FocusObject;

        public event EventHandler IsClosing;

        public event EventHandler Destroy;

        public event EventHandler SimulationFinishedEvent;

        public event EventHandler CaseDocLoadedEvent;

        public event EventHandler Focus;

        public event EventHandler DefaultUnitSetChanged;

        public void RaiseFocus()
        {
            Raise("Focus", Focus);
        }

        public void RaiseFocusLost()
        {
            Raise("FocusLost", FocusLost);
        }

        public void RaiseDestroy()
        {
            Raise("Destroy", Destroy);
        }

        public void RaiseCaseDocLoaded()
        {
            Raise("CaseDocLoadedEvent", CaseDocLoadedEvent);
        }

        /// <summary>The host's user switches the case's unit set.</summary>
        public void ChangeDefaultUnitSet(DefaultUnitSet_e unitSet)
        {
            DefaultUnitSet = unitSet;
            Raise("DefaultUnitSetChanged " + unitSet, DefaultUnitSetChanged);
        }

        public void RaiseIsClosing()
        {
            Raise("IsClosing", IsClosing);
        }

        public void RaiseSimulationFinished()
        {
            Raise("SimulationFinishedEvent", SimulationFinishedEvent);
        }

        private void Raise(string name, EventHandler handler)
        {
            Console.WriteLine("Raise " + name);
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
