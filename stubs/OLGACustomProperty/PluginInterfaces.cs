// Stand-in for the host plug-in API OLGACustomProperty (see README): the interfaces a plug-in implements.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OLGACustomProperty
{
    public interface ICustomUI
    {
        string DisplayName { get; }

        void Initialize();

        ICallback Callback { get; set; }

        string[] KeywordTypes { get; }

        Control PluginUI { get; }

        string OLGAKeywordXML { set; }

        Version OlgaVersion { get; set; }

        string OlgaTag { set; }

        IEnumerable<string> TrendPlotOutputVariables { get; }

        IEnumerable<string> ProfilePlotOutputVariables { get; }

        IEnumerable<double> ProfileTimeValues { get; }

        IEnumerable<string> TimeUnits { get; }

        IEnumerable<string> DepthUnits { get; }

        IEnumerable<IPluginAction> Actions { get; }

        IEnumerable<IPluginSaveSettings> SaveSettings { get; }

        event EventHandler ProjectChanged;

        event EventHandler SerializeEvent;
    }

    public interface IComposite
    {
        string Label { get; }

        Guid InstanceID { get; set; }

        Icon CompositeIcon { get; }

        string StaticType { get; }

        string ContextType { get; }

        string ContextGroup { get; }

        string PersistantXML { get; set; }

        bool UseVerticalLayout { get; }
    }

    /// <summary>Each command: with true only report availability, with false execute.</summary>
    public interface IEditSupport
    {
        bool Copy(bool i_bQueryAvailable);

        bool Cut(bool i_bQueryAvailable);

        bool Paste(bool i_bQueryAvailable);

        bool Redo(bool i_bQueryAvailable);

        bool Undo(bool i_bQueryAvailable);
    }

    public interface IFileSupport
    {
        bool FileSave(bool i_bQueryAvailable);

        bool FileSaveAs(bool i_bQueryAvailable);

        bool Open(bool i_bQueryAvailable);

        bool New(bool i_bQueryAvailable);

        string StaticOutputVariablesXML { set; }
    }

    public interface ISimulationSupport
    {
        bool Verify(bool i_bQueryAvailable);

        bool Run(bool i_bQueryAvailable);

        bool RunBatch(bool i_bQueryAvailable);

        bool Stop(bool i_bQueryAvailable);

        bool Pause(bool i_bQueryAvailable);

        bool Step(bool i_bQueryAvailable);

        bool UseOLGAStateMachine { get; }
    }

    public interface IReportSupport
    {
        bool GenerateReport(bool i_bQueryAvailable);

        string ReportXML { get; }

        string ReportName { get; }

        string ReportNode { get; }

        string ReportTransformFileName { get; }

        string ReportFrameTransformFileName { get; }
    }

    public interface IPluginLabelsHandler
    {
        string CurrentPluginLabel { get; set; }

        IEnumerable<string> OtherExistingPluginLabels { get; }

        bool ExistsPluginInstanceId(string instanceId);
    }

    public interface IRulesIdProvider
    {
        string CaseRulesId { get; }
    }


    /// <summary>An action the host offers in a menu.</summary>
    public interface IPluginAction
    {
        string Name { get; }

        /// <summary>The menu image, or null.</summary>
        Image Image { get; }

        void Execute();
    }

    /// <summary>Settings the host asks the plug-in to save (e.g. on exit).</summary>
    public interface IPluginSaveSettings
    {
        void Save();
    }
}
