// Stand-in for the host plug-in API OLGACustomProperty (see README): the services the host gives a plug-in.
using System;
using System.Collections.Generic;

namespace OLGACustomProperty
{
    public interface ICallback
    {
        string UserAppDataPath { get; }

        /// <summary>The case folder, ending with a directory separator.</summary>
        string OLGACasePath { get; }

        string OLGACaseName { get; }

        string OLGACaseRulesId { get; }

        string OlgaOptions { get; }

        DefaultUnitSet_e DefaultUnitSet { get; }

        IEnumerable<string> TrendPlotOutputVariables { get; }

        IEnumerable<string> ProfilePlotOutputVariables { get; }

        IEnumerable<double> ProfileTimeValues { get; }

        IEnumerable<string> TimeUnits { get; }

        IEnumerable<string> DepthUnits { get; }

        void FlagDirty(Tag_e what);

        bool OlgaCommand(OlgaCmd_e cmd);

        bool GetProfileData(string name, double time, bool useMeasuredDepth, ref List<float> x, ref List<float> y);

        bool GetTrendData(string name, ref List<float> x, ref List<float> y);

        IEnumerable<IComposite> GetAllCompositePlugins();

        void RemoveObjects(Guid ownerId);

        bool Apply(Command.Commands cmds);

        void ClearUndoRedoBuffer();

        void Report(Report_e type, int id, string message);

        event EventHandler FocusLost;

        event EventHandler<FocusEventArgs> FocusObject;

        event EventHandler IsClosing;

        event EventHandler Destroy;

        event EventHandler SimulationFinishedEvent;

        event EventHandler CaseDocLoadedEvent;

        event EventHandler Focus;

        event EventHandler DefaultUnitSetChanged;
    }
}
