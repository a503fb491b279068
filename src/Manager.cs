/*
 * Hosts a well editor as a plugin inside a simulator application that it reaches through the
 * ICallback in Callback. Initialize sets up the unit managers, the control handler, an empty
 * Project, the host event subscriptions, the default well XML and the host data reader, in that
 * order. The host saves and restores the editor's state through PersistantXML; the setter parses a
 * Project, and assigning it resets the case defaults, raises ProjectChanged and replaces the
 * DmlListener that tracks edits. Edit, file, plot and simulation commands all go through
 * ForwardCmd, which either answers whether the command is available or carries it out. Focus
 * events pull data from the host and offer to regenerate the model when DmlListener reports
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Common;
using Dml;
using O4W.Actions;
using O4W.DmlToOlga;
using O4W.ModelGeneration;
using O4W.Plot;
using O4W.Properties;
using O4W.UserSettings;
using OLGACustomProperty;
using OLGACustomProperty.Plot;
using Prism.Events;
using SPT.Olga.PluginUtils;
using SPT.Utilities.Dialog;
using SPT.Utilities.IO;
using SPT.Utilities.Serialization;
using SPTToolBox;
using UnitConversion;
using Settings = O4W.UserSettings.Settings;

namespace O4W
{
    public class Manager : ICustomUI, IDisposable, IFileSupport, IComposite, IEditSupport, IPlot, ISimulationSupport, IReportSupport, IPluginLabelsHandler, IRulesIdProvider
    {
        /// <summary>
        /// Matches the signature of ReportSomething, which Initialize assigns to Feedback; before
        /// Initialize runs, Feedback is null.
        /// </summary>
        public delegate void Reporter(Report_e eType, int errorId, String message);

        /// <summary>
        /// Source of the embedded resources read here: the unit definitions, the client default
        /// units and the default well XML.
        /// </summary>
        private static readonly Assembly ExecutingAssembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// Static, so one help provider serves every instance; SetHelpPage binds controls to it.
        /// </summary>
        private static readonly HelpProvider HelpProvider = CreateHelpProvider();

        /// <summary>
        /// Static and shared by all instances: the Repository property loads it once, and
        /// SaveSettings hands it to the host for saving.
        /// </summary>
        private static readonly RepositorySerializer RepositorySerializer = new RepositorySerializer();

        /// <summary>
        /// Built once from an embedded resource and shared; it is passed to ClientUnits, the unit
        /// handler factory and the host data reader.
        /// </summary>
        public static readonly UnitConverter UnitConverter =
            new UnitConverter(ExecutingAssembly.GetManifestResourceStream("O4W.O4WStaticVariables.xml"));

        /// <summary>
        /// Loaded in the constructor from the embedded unit list, with no default stream.
        /// </summary>
        private readonly VarUnitManager _nativeUnits;
        /// <summary>
        /// Assigned only by the public constructor, which builds it around the well library default
        /// location.
        /// </summary>
        private readonly SettingsSerializer SettingsSerializer;
        private Guid _guid = Guid.Empty;
        private string _label = string.Empty;
        /// <summary>
        /// Static: the first call to Actions builds it with that instance's UserSettings, and every
        /// later instance reuses the same list.
        /// </summary>
        private static IList<IPluginAction> SingletonActions;
        private Version _olgaVersion = new Version();
        /// <summary>
        /// Starts empty and is replaced by RefreshPlugins with every composite plugin the host
        /// reports, this instance included.
        /// </summary>
        private IEnumerable<IComposite> _plugins = new List<IComposite>();
        private Project _project;
        private string _olgaSimulatorDirectory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IOlgaDataReaderFactory _olgaDataReaderFactory;
        /// <summary>
        /// Created at the end of Initialize; ReadDataFromSingletons uses it to pull options, PVT
        /// files and external connections from the host.
        /// </summary>
        private IOlgaDataReader _olgaDataReader;
        /// <summary>
        /// Set by the host's IsClosing event and never cleared; once set, OnFocusLost stops
        /// offering to regenerate the model.
        /// </summary>
        private bool _isClosing;

        /// <summary>
        /// Creates the parts that need no injected services; the public constructor chains here
        /// first.
        /// </summary>
        protected Manager()
        {
            KeywordTypes = new string[] { };
            Feedback = null;
            _nativeUnits =
                new VarUnitManager(null, ExecutingAssembly.GetManifestResourceStream("O4W.O4WVarUnits.xml"));
            WellIdHandler = new PluginIdHandler(this, OlgaLabelValidator.Instance, "O4W");
            ExternalConnectionHandler = new ExternalConnectionHandler(this);
            OlgaModelGenerator = new OlgaModelGenerator(this);
        }

        /// <summary>
        /// Stores the injected services; the event aggregator is used later when InstanceID creates
        /// the OlgaModelListener.
        /// </summary>
        public Manager(IEventAggregator eventAggregator, IOlgaDataReaderFactory olgaDataReaderFactory,
            IDirectoryUtils directoryUtils, IEnvironment environment) : this()
        {
            _eventAggregator = eventAggregator;
            _olgaDataReaderFactory = olgaDataReaderFactory;
            SettingsSerializer = new SettingsSerializer(
                new WellLibraryDefaultLocation(directoryUtils, environment));
        }

        public String CurrentPluginLabel
        {
            get { return Label; }

            // An invalid label is silently ignored, so the current Label stays in place.
            set
            {
                if (WellIdHandler.IsPluginIdValid(value))
                    Label = value;
            }
        }

        /// <summary>
        /// Loaded lazily. When a callback exists, it first tries Repository.xml in the user's app
        /// data folder and falls back to the embedded resource. Because the serializer is static,
        /// whichever source loads first is kept for all instances for the rest of the process.
        /// </summary>
        internal Dml.Repository Repository
        {
            get
            {
                if (RepositorySerializer.Repository == null)
                {
                    var found = false;
                    if (Callback != null)
                        found = RepositorySerializer.LoadFromFile(Path.Combine(Callback.UserAppDataPath,
                            "Repository.xml"));

                    if (!found)
                        RepositorySerializer.LoadFromXml(Properties.Resources.Repository);
                }
                return RepositorySerializer.Repository;
            }
        }

        /// <summary>
        /// Loads from O4WSettings.xml on first access, which is detected by the serializer not yet
        /// having a settings file.
        /// </summary>
        public Settings UserSettings
        {
            get
            {
                if (String.IsNullOrEmpty(SettingsSerializer.SettingsFile))
                    SettingsSerializer.Load(UserSettingsPath);
                return SettingsSerializer.Settings;
            }
        }

        /// <summary>
        /// Created once per process; see SingletonActions.
        /// </summary>
        public IEnumerable<IPluginAction> Actions
        {
            get
            {
                if (SingletonActions == null)
                    SingletonActions = new List<IPluginAction> { new ActionWellLibraryLocation(UserSettings) };
                return SingletonActions;
            }
        }

        /// <summary>
        /// A new list on each call, holding the repository and settings serializers so the host can
        /// persist both.
        /// </summary>
        public IEnumerable<IPluginSaveSettings> SaveSettings
        {
            get { return new List<IPluginSaveSettings> { RepositorySerializer, SettingsSerializer }; }
        }

        public IEnumerable<string> OtherExistingPluginLabels
        {
            get
            {
                // Excludes this instance by reference, and ToList makes a snapshot that later
                // RefreshPlugins calls do not change.
                return _plugins.Where(plugin => !ReferenceEquals(plugin, this)).Select(plugin => plugin.Label).ToList();
            }
        }

        #region IPluginLabelsHandler Members

        public bool ExistsPluginInstanceId(string instandId)
        {
            // Compares against each plugin's Guid in its default string form, so the caller must
            // pass that same format.
            return _plugins.Any(plugin => plugin.InstanceID.ToString() == instandId);
        }

        #endregion

        public static void WriteToLog(String msg, EventLogEntryType eEventType)
        {
            // Creating an event source needs administrative rights; without them the entry is
            // not written.
            try
            {
                // Other exceptions, for example from WriteEntry, are not caught and reach the
                // caller.
                if (!EventLog.SourceExists("OLGA Wells"))
                    EventLog.CreateEventSource("OLGA Wells", "Application");

                EventLog.WriteEntry("OLGA Wells", msg, eEventType);
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// Returns false when the user cancels the confirmation or the file dialog, or when loading
        /// fails.
        /// </summary>
        public bool LoadWell()
        {
            if (ConfirmLoadWell())
            {
                var dialog = new OpenFileDialog { Filter = Resources.FileFilterName, DefaultExt = Resources.FileExtension };

                if (dialog.ShowDialog() == DialogResult.OK)
                    return LoadWellFromFile(dialog.FileName);
            }
            return false;
        }

        /// <summary>
        /// Captures the well name, PVT file names and observation lists before loading, because
        /// loading replaces the Project and its Case. After a successful load, the name and PVT
        /// files are always restored. The observation lists are restored only when the loaded file
        /// has none; for example, a library file with 0 profile variables keeps the 3 the user
        /// already had.
        /// </summary>
        public bool LoadWellFromLibrary(String libraryItemFile)
        {
            var wellname = Case.CaseDescription.WellName;
            var savedPvtFileNames = Case.Operation.PvtFilename;
            var profileVariable = Case.Production.Observations.ProfileVariable;
            var outputVariable = Case.Production.Observations.OutputVariable;

            if (ConfirmLoadWell())
            {
                var returnValue = LoadWellFromFile(libraryItemFile);
                if (returnValue)
                {
                    Case.CaseDescription.WellName = wellname;
                    Case.Operation.PvtFilename = savedPvtFileNames;
                    if (Case.Production.Observations.ProfileVariable.Count == 0)
                        Case.Production.Observations.ProfileVariable = profileVariable;
                    if (Case.Production.Observations.OutputVariable.Count == 0)
                        Case.Production.Observations.OutputVariable = outputVariable;
                    // Raised here because the fields were restored after the Project setter had
                    // already raised ProjectChanged.
                    InvokeProjectChanged();
                }

                return returnValue;
            }
            return false;
        }

        public void OnCaseDocLoaded(object sender, EventArgs e)
        {
            // The host has loaded a case document, so the base path is recomputed from the new
            // case path.
            Case.BasePath = DefaultDirectory;
        }

        public void OnSimulationFinished(object sender, EventArgs e)
        {
            // Notified only when the plot tab actually holds a PlotUserControl.
            var plotUserControl = PlotControl as PlotUserControl;
            if (plotUserControl != null)
                plotUserControl.SimulationFinished();
        }

        public bool SaveWell()
        {
            var dialog = new SaveFileDialog();
            String label = Label;
            dialog.FileName = label;
            dialog.Filter = Resources.FileFilterName;
            dialog.DefaultExt = Resources.FileExtension;

            // The && short-circuits, so nothing is written unless the user confirms with OK.
            return dialog.ShowDialog() == DialogResult.OK && SaveXmlToFile(dialog.FileName);
        }

        /// <summary>
        /// Static, so every instance shares the collection last set through
        /// StaticOutputVariablesXML.
        /// </summary>
        public static OutputVariableCollection StaticOutputVariables { get; private set; }

        public VarUnitManager ClientUnits { get; private set; }

        public String DefaultDirectory
        {
            get
            {
                // Falls back to the process working directory when there is no callback or the
                // case path is empty.
                if (Callback != null && !string.IsNullOrEmpty(Callback.OLGACasePath))
                    return Callback.OLGACasePath;
                return Directory.GetCurrentDirectory();
            }
        }

        public String DefaultPersistentXML { get; private set; }

        public String Name
        {
            get { return "O4W Editor"; }
        }

        public VarUnitManager NativeUnits
        {
            get { return _nativeUnits; }
        }

        public Control PlotControl
        {
            get { return ControlHandler.TabControlContainer.PlotControl; }
        }

        public IUnitHandler UnitHandler { get; private set; }

        /// <summary>
        /// Depends on Initialize, which fills DefaultPersistentXML from the embedded default well.
        /// </summary>
        public void LoadDefaultPersistentXml()
        {
            PersistantDmlXML = DefaultPersistentXML;
            LoadOrGenerateLabel();
        }

        public String Label
        {
            get { return _label; }
            // Flags the host tree label as dirty only when the value really changes.
            internal set
            {
                if (_label != value)
                {
                    _label = value;
                    LabelChanged();
                }
            }
        }

        #region ICustomUI Members

        public string DisplayName
        {
            get { return Label; }
        }

        #endregion

        #region IComposite Members

        public Icon CompositeIcon
        {
            get { return Resources.add_well; }
        }

        public string StaticType
        {
            get { return "OLGA Well"; }
        }

        public string ContextType
        {
            get { return "$CASE$"; }
        }

        public string ContextGroup
        {
            get { return "OLGA Well"; }
        }

        public string PersistantXML
        {
            get
            {
                // Moving focus makes WinForms validate the control that had it, so pending edits
                // can be committed before the project is serialized.
                MoveFocusOnSelectedControl();
                return PersistantDmlXML;
            }
            set
            {
                PersistantDmlXML = value;
                LoadOrGenerateLabel();
            }
        }

        /// <summary>
        /// RefreshPlugins runs first so the id validity check sees the current labels of the other
        /// plugins. When the case's well name is empty or rejected, a generated id replaces it and
        /// is written back into the case, so the label and the stored well name stay equal.
        /// </summary>
        private void LoadOrGenerateLabel()
        {
            RefreshPlugins();
            string wellName = Case.CaseDescription.WellName;
            if (string.IsNullOrEmpty(wellName) || !WellIdHandler.IsPluginIdValid(wellName))
            {
                wellName = WellIdHandler.GeneratePluginId();
                Case.CaseDescription.WellName = wellName;
            }
            Label = wellName;
        }

        public Guid InstanceID
        {
            get { return _guid; }
            // On a real change this discards the current project for a new empty one, then stores
            // the id and creates a listener keyed by its string form. Callback must already be set
            // here, since its rules id is read.
            set
            {
                if (_guid != value)
                {
                    Project = new Project();
                    _guid = value;
                    OlgaModelListener = new OlgaModelListener(_eventAggregator, _guid.ToString(), Callback.OLGACaseRulesId);
                }
            }
        }

        /// <summary>
        /// Recomputed on each ReadDataFromSingletons call: true when every FLOWPATH in the host
        /// case belongs to this instance.
        /// </summary>
        internal bool IsTheOnlyObjectInTheCase { get; private set; }

        public bool UseVerticalLayout { get; internal set; }

        #endregion

        #region IRulesIdProvider Members

        public string CaseRulesId
        {
            get { return Callback.OLGACaseRulesId; }
        }

        #endregion

        #region ICustomUI Members

        public void Initialize()
        {
            // NOTE: Critical to set this to en-US to ensure that "." instead of "," is used when outputting OLGA commands
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // ClientUnitStreams fills its first out parameter with the embedded client default
            // resource, so strmClientUnits here holds that resource and strmDefaultUnits holds the
            // user file, or null when none exists.
            Stream strmDefaultUnits, strmClientUnits;
            ClientUnitStreams(out strmClientUnits, out strmDefaultUnits);

            // The first argument is therefore the user file stream and the second the embedded
            // default.
            ClientUnits = new VarUnitManager(strmDefaultUnits, strmClientUnits) { Converter = UnitConverter };

            var unitHandlerFactory = new UnitHandlerFactory(UnitConverter, _nativeUnits, ClientUnits);
            UnitHandler = unitHandlerFactory.CreateUnitHandler();

            // Requires UnitHandler, which the factory has just created.
            RegisterUnits();

            ControlHandler = new ControlHandler(this);
            ControlHandler.SelectedControlChanged += ActiveControlChanged;
            Feedback = ReportSomething;
            // The Project must exist before InitCallback, which reads Case; InitCallback also
            // calls UpdateDefaultUnitSet, which needs ClientUnits from above.
            Project = new Project();
            InitCallback();
            InitDefaultPersistentXML();
            _olgaDataReader = _olgaDataReaderFactory.Create(this, UnitConverter);
        }

        /// <summary>
        /// Registers each conversion token name with the current UnitHandler; it runs again after
        /// every change of the default unit set.
        /// </summary>
        private void RegisterUnits()
        {
            var conversionTokenNames = O4WConversionToken.GetNames();
            bool isInitSuccessfull = true;
            foreach (var unitToken in conversionTokenNames)
            {
                isInitSuccessfull &= UnitHandler.RegisterConversionToken(unitToken);
            }
        }

        /// <summary>
        /// Set at the start of Dispose; the plot data getters check it and stop calling the host
        /// during teardown.
        /// </summary>
        private bool Disposing { get; set; }

        /// <summary>
        /// Errors while disposing the controls are reported rather than thrown, and the finally
        /// block clears ControlHandler so a second Dispose skips it. Callback events are released
        /// by OnDestroy, not here.
        /// </summary>
        public void Dispose()
        {
            Disposing = true;
            if (ControlHandler != null)
            {
                try
                {
                    ControlHandler.Dispose();
                }
                catch (Exception ex)
                {
                    ReportInternalSoftwareError(ex.Message);
                }
                finally
                {
                    ControlHandler = null;
                }
            }
        }

        /// <summary>
        /// These pass-through properties return the host's values, or a new empty list when no
        /// callback is attached.
        /// </summary>
        public IEnumerable<string> TrendPlotOutputVariables
        {
            get
            {
                if (Callback != null)
                    return Callback.TrendPlotOutputVariables;

                IEnumerable<string> result = new List<string>();
                return result;
            }
        }

        public IEnumerable<string> ProfilePlotOutputVariables
        {
            get
            {
                if (Callback != null)
                    return Callback.ProfilePlotOutputVariables;

                IEnumerable<string> result = new List<string>();
                return result;
            }
        }

        public IEnumerable<double> ProfileTimeValues
        {
            get
            {
                if (Callback != null)
                    return Callback.ProfileTimeValues;

                IEnumerable<double> result = new List<double>();
                return result;
            }
        }

        public IEnumerable<string> TimeUnits
        {
            get
            {
                if (Callback != null)
                    return Callback.TimeUnits;

                IEnumerable<string> result = new List<string>();
                return result;
            }
        }

        public IEnumerable<string> DepthUnits
        {
            get
            {
                if (Callback != null)
                    return Callback.DepthUnits;

                IEnumerable<string> result = new List<string>();
                return result;
            }
        }

        public ICallback Callback { get; set; }
        public string[] KeywordTypes { get; private set; }

        public Control PluginUI
        {
            get { return ControlHandler.TabControlContainer; }
        }

        public string OLGAKeywordXML
        {
            // The keyword XML passed in by the host is discarded.
            set { }
        }

        public Version OlgaVersion
        {
            get { return _olgaVersion; }
            set { _olgaVersion = value; }
        }

        public string OlgaTag { private get; set; }

        #endregion

        #region IEditSupport Members

        /// <summary>
        /// Every command method follows the same contract: with the flag set it only reports
        /// whether the command is available, otherwise it carries the command out.
        /// </summary>
        public bool Copy(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Copy);
        }

        public bool Cut(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Cut);
        }

        public bool Paste(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Paste);
        }

        public bool Redo(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Redo);
        }

        public bool Undo(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Undo);
        }

        #endregion

        #region IFileSupport Members

        public bool FileSave(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Save);
        }

        public bool FileSaveAs(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.SaveAs);
        }

        public bool Open(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Open);
        }

        public bool New(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.New);
        }

        public string StaticOutputVariablesXML
        {
            set
            {
                // On a deserialization error the previous StaticOutputVariables stays in place,
                // because the assignment happens only after parsing succeeds.
                try
                {
                    var stringReader = new StringReader(value);
                    var strongSerializer = new StrongTypedSerializer<OutputVariableCollection>();

                    StaticOutputVariables = strongSerializer.FromReader(stringReader);
                }
                catch (Exception e)
                {
                    ReportInternalSoftwareError(GetExceptionMsg(e));
                }
            }
        }

        #endregion

        #region IPlot Members

        public bool PlotTPL(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.PlotTpl);
        }

        public bool PlotPPL(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.PlotPpl);
        }

        public bool PlotTAB(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.PlotTab);
        }

        public bool OpenOUT(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.PlotOut);
        }

        #endregion

        #region IReportSupport

        /// <summary>
        /// Always false, so this plugin never offers report generation itself.
        /// </summary>
        public bool GenerateReport(bool i_bQueryAvailable)
        {
            return false;
        }

        public string ReportXML
        {
            // Goes through PersistantXML, so focus moves and SerializeEvent fires before the
            // report XML is produced.
            get { return PersistantXML; }
        }

        public string ReportName
        {
            get { return DisplayName; }
        }

        public string ReportNode
        {
            get { return "Project"; }
        }

        public string ReportTransformFileName
        {
            get { return "\\XSLT\\O4WReport.xsl"; }
        }

        public string ReportFrameTransformFileName
        {
            get { return "\\XSLT\\O4WReportFrame.xsl"; }
        }

        #endregion

        #region ISimulationSupport Members

        public bool Verify(bool i_bQueryAvailable)
        {
            // Runs for both the query and the real call, so even an availability check validates
            // the selected control.
            ControlHandler.ForceControlValidate(ControlHandler.SelectedControl as ContainerControl);
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Verify);
        }

        public bool Run(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Run);
        }

        public bool RunBatch(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.RunBatch);
        }

        public bool Stop(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Stop);
        }

        public bool Pause(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Pause);
        }

        public bool Step(bool i_bQueryAvailable)
        {
            return ForwardCmd(i_bQueryAvailable, SupportCmd.Step);
        }

        public bool UseOLGAStateMachine
        {
            get { return true; }
        }

        #endregion

        #region IResultSupport Members

        /// <summary>
        /// Adds an empty case when the project has none, so callers always get index 0. Requires
        /// Project to be set.
        /// </summary>
        internal Case Case
        {
            get
            {
                if (Project.Case.Count == 0)
                    Project.Case.Add(new Case());
                return Project.Case[0];
            }
        }

        internal ControlHandler ControlHandler { get; private set; }
        internal Reporter Feedback { get; private set; }
        internal Options Options { get; private set; }

        internal Project Project
        {
            get { return _project; }

            // The order matters: the new project is stored, its case gets default O4W data and a
            // base path, subscribers are told, the tree label is flagged, and a new DmlListener
            // starts tracking this case. The old listener's modification state is dropped. When
            // the project has no case, the Case getter adds one, so Project.Case[0] at the end
            // exists.
            private set
            {
                _project = value;
                if (Case.ApplicationData.O4WData == null)
                    Case.ApplicationData.O4WData = new O4WData();
                Case.BasePath = DefaultDirectory;
                InvokeProjectChanged();
                if (WellIdHandler.IsPluginIdValid(Label))
                    LabelChanged();
                DmlListener = new DmlListener(Project.Case[0]);
            }
        }

        internal PluginIdHandler WellIdHandler { get; private set; }

        internal ExternalConnectionHandler ExternalConnectionHandler
        {
            get;
            private set;
        }

        public OlgaModelGenerator OlgaModelGenerator { get; private set; }

        #endregion

        #region Private methods

        /// <summary>
        /// If the executable's directory cannot be resolved, docPath stays empty and the help path
        /// is just the file name.
        /// </summary>
        internal static HelpProvider CreateHelpProvider()
        {
            string docPath = string.Empty;
            var info = new FileInfo(Application.ExecutablePath);
            if (info.Directory != null)
                docPath = Path.Combine(info.Directory.FullName, "Documentation");

            return new HelpProvider { HelpNamespace = Path.Combine(docPath, "WellEditorHelp.chm") };
        }

        private void SaveClientUnits()
        {
            if (ClientUnits != null && !string.IsNullOrEmpty(UserVarUnitPath))
            {
                // FileMode.Create overwrites any existing file with the current client units.
                using (var strmClientUnits = new FileStream(UserVarUnitPath, FileMode.Create))
                {
                    ClientUnits.Save(strmClientUnits);
                }
            }
        }

        /// <summary>
        /// Walks to the innermost exception and returns only its message plus a newline. For
        /// example, a wrapper "Load failed" around an inner "File not found" gives "File not found"
        /// followed by Environment.NewLine.
        /// </summary>
        internal static String GetExceptionMsg(Exception e)
        {
            var exceptionMessage = new StringBuilder();
            while (e.InnerException != null)
                e = e.InnerException;
            exceptionMessage.AppendLine(e.Message);
            return exceptionMessage.ToString();
        }

        internal static void SetHelpPage(Control ctrl, String sPage)
        {
            // All three settings are needed: help on, the topic keyword, and topic navigation in
            // the shared help file.
            HelpProvider.SetShowHelp(ctrl, true);
            HelpProvider.SetHelpKeyword(ctrl, sPage);
            HelpProvider.SetHelpNavigator(ctrl, HelpNavigator.Topic);
        }

        internal void ActiveControlChanged(object sender, EventArgs e)
        {
            if (Callback != null)
                Callback.FlagDirty(Tag_e.OLGA_TAG_PROPERTY_VIEW);
        }

        /// <summary>
        /// Returns true when nothing has changed or the user declines, so the caller still sends
        /// its command; it returns false only when the user accepts and model generation fails.
        /// </summary>
        private bool BuildAndSendCommandsIfNeeded()
        {
            if (DmlListener != null && DmlListener.IsModified)
            {
                var title = "Well editor - " + Label;
                var result = MessageBox.Show(@"The model has changed since you last generated the well's OLGA model. Do you want to regenerate the model.", title, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    return BuildAndSendCommands(true);
            }
            return true;
        }

        /// <summary>
        /// Focus moves first so pending edits are committed before the model generator reads the
        /// case.
        /// </summary>
        private bool BuildAndSendCommands(bool displayFailurePopup = true)
        {
            MoveFocusOnSelectedControl();
            return OlgaModelGenerator.Apply(displayFailurePopup);
        }

        private void ClientUnitStreams(out Stream strmDefaultUnits, out Stream strmClientUnits)
        {
            strmDefaultUnits = ExecutingAssembly.GetManifestResourceStream("O4W.O4WVarUnitsClientDefault.xml");
            strmClientUnits = null;
            // UserVarUnitPath is empty when there is no callback, and File.Exists returns false
            // for it, so no user stream is opened.
            if (File.Exists(UserVarUnitPath))
                strmClientUnits = new FileStream(UserVarUnitPath, FileMode.Open, FileAccess.ReadWrite);
        }

        /// <summary>
        /// The explicit values are used only as switch cases in ForwardCmd.
        /// </summary>
        private enum SupportCmd
        {
            Copy = 0,
            Paste = 1,
            Cut = 2,
            Undo = 3,
            Redo = 4,
            Run = 5,
            RunBatch = 6,
            Stop = 7,
            Pause = 8,
            Verify = 9,
            New = 10,
            Open = 11,
            Save = 12,
            SaveAs = 13,
            PlotTpl = 14,
            PlotPpl = 15,
            PlotTab = 16,
            PlotOut = 17,
            Step = 18,
        }

        /// <summary>
        /// When querying, it returns availability; when executing, it always returns false.
        /// Clipboard commands go to ControlHandler, undo and redo only to a selected control
        /// implementing IO4WControl, and the others to the host through Callback.OlgaCommand.
        /// </summary>
        private bool ForwardCmd(bool bQuerAvailable, SupportCmd cmd)
        {
            // Null when the selected control does not implement IO4WControl; undo and redo then
            // report unavailable and do nothing.
            var iControl = ControlHandler.SelectedControl as IO4WControl;
            switch (cmd)
            {
                case SupportCmd.Copy:
                    if (bQuerAvailable)
                        return ControlHandler.CanCopy();
                    ControlHandler.Copy();
                    break;

                case SupportCmd.Cut:
                    if (bQuerAvailable)
                        return ControlHandler.CanCut();
                    ControlHandler.Cut();
                    break;

                case SupportCmd.Paste:
                    if (bQuerAvailable)
                        return ControlHandler.CanPaste();
                    ControlHandler.Paste();
                    break;

                case SupportCmd.Redo:
                    if (iControl != null)
                    {
                        if (bQuerAvailable)
                            return iControl.CanRedo();
                        iControl.Redo();
                    }
                    break;

                case SupportCmd.Undo:
                    if (iControl != null)
                    {
                        if (bQuerAvailable)
                            return iControl.CanUndo();
                        iControl.Undo();
                    }
                    break;

                // Run, Pause and Stop are always reported as available, and Run starts the host
                // without the regeneration prompt.
                case SupportCmd.Run:
                    if (bQuerAvailable)
                        return true;
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_START);
                    break;

                case SupportCmd.RunBatch:
                    if (bQuerAvailable)
                        return true;
                    // Nothing is sent when regeneration was accepted but failed.
                    if (BuildAndSendCommandsIfNeeded())
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_STARTBATCH); // Do "Run"
                    break;

                case SupportCmd.Pause:
                    if (bQuerAvailable)
                        return true;
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_PAUSE);
                    break;

                case SupportCmd.Stop:
                    if (bQuerAvailable)
                        return true;
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_STOP);
                    break;

                case SupportCmd.Verify:
                    if (bQuerAvailable)
                        return true;
                    if (BuildAndSendCommandsIfNeeded())
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_STARTVERIFY); // Do "Verify"
                    break;

                case SupportCmd.Save:
                    if (bQuerAvailable)
                        return true;
                    // Client units are written before the host saves, so unit preferences persist
                    // with each save.
                    SaveClientUnits();
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_SAVE);
                    // Recomputed after the host command, because Save As and Open can change the
                    // case path.
                    Case.BasePath = DefaultDirectory;
                    break;

                case SupportCmd.SaveAs:
                    if (bQuerAvailable)
                        return true;
                    SaveClientUnits();
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_SAVEAS);
                    Case.BasePath = DefaultDirectory;
                    break;

                case SupportCmd.Open:
                    if (bQuerAvailable)
                        return true;
                    Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_OPEN);
                    Case.BasePath = DefaultDirectory;
                    break;

                case SupportCmd.New:
                    // New is never available and never carried out.
                    return false;

                case SupportCmd.PlotTpl:
                    if (bQuerAvailable)
                    {
                        // Available only when the trend file exists; for example, case path dir
                        // with case name well1 checks dir\well1.tpl.
                        if (Callback.OLGACasePath != null && Callback.OLGACaseName != null
                            && File.Exists(Path.Combine(Callback.OLGACasePath, Callback.OLGACaseName + ".tpl")))
                            return true;
                    }
                    else
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_TPL);
                    break;

                case SupportCmd.PlotPpl:
                    if (bQuerAvailable)
                    {
                        if (Callback.OLGACasePath != null && Callback.OLGACaseName != null
                            && File.Exists(Path.Combine(Callback.OLGACasePath, Callback.OLGACaseName + ".ppl")))
                            return true;
                    }
                    else
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_PPL);
                    break;

                case SupportCmd.PlotTab:
                    if (bQuerAvailable)
                    {
                        // The table view needs only an existing case folder, not a specific file.
                        if (Callback.OLGACasePath != null && Directory.Exists(Callback.OLGACasePath))
                            return true;
                    }
                    else
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_TBLVIEW);
                    break;

                case SupportCmd.PlotOut:
                    if (bQuerAvailable)
                    {
                        if (Callback.OLGACasePath != null && Callback.OLGACaseName != null
                            && File.Exists(Path.Combine(Callback.OLGACasePath, Callback.OLGACaseName + ".out")))
                            return true;
                    }
                    else
                        Callback.OlgaCommand(OlgaCmd_e.OLGA_CMD_OUTPUT);
                    break;
            }

            return false;
        }

        internal bool GetProfilePlotData(String name, double time, bool bUseMeasuredDepth, ref List<float> xArray,
            ref List<float> yArray)
        {
            // Returns false without calling the host once Dispose has started.
            if (Disposing)
                return false;
            return Callback.GetProfileData(name, time, bUseMeasuredDepth, ref xArray, ref yArray);
        }

        internal bool GetTrendPlotData(String name, ref List<float> xArray, ref List<float> yArray)
        {
            if (Disposing)
                return false;
            return Callback.GetTrendData(name, ref xArray, ref yArray);
        }

        internal OlgaModelListener OlgaModelListener { get; private set; }

        internal DmlListener DmlListener { get; private set; }

        internal string OlgaSimulatorDirectory
        {
            get
            {
                // Cached only when found; a null or empty result makes the next access query the
                // host options again.
                if (String.IsNullOrEmpty(_olgaSimulatorDirectory))
                    _olgaSimulatorDirectory = GetOlgaSimulatorPath();
                return _olgaSimulatorDirectory;
            }
        }

        internal string VPCFilePath
        {
            get
            {
                // These derived paths require the simulator directory: Path.Combine throws
                // ArgumentNullException when OlgaSimulatorDirectory is null.
                return Path.Combine(OlgaSimulatorDirectory, Resources.VPCFileName);
            }
        }

        internal string ESPFilePath
        {
            get
            {
                return Path.Combine(OlgaSimulatorDirectory, Resources.ESPFileName);
            }
        }

        internal string RuleFilesPath
        {
            get
            {
                return Path.Combine(OlgaSimulatorDirectory, Resources.RuleFilesFolderName);
            }
        }

        /// <summary>
        /// Parses the host's options XML and picks the simulator File entry whose Default attribute
        /// is '-1'. A path is taken only when exactly one entry matches, and the containing
        /// directory is returned; for example, a Path attribute of dir\bin\sim.exe gives dir\bin.
        /// Parse errors are reported, and null is returned.
        /// </summary>
        internal string GetOlgaSimulatorPath()
        {
            string path = null;
            if (Callback != null)
            {
                try
                {
                    var optionsXmlReader = new StringReader(Callback.OlgaOptions);

                    var doc = new XPathDocument(optionsXmlReader);
                    XPathNavigator nav = doc.CreateNavigator();

                    String query = String.Format("//OPUSSimulator/File[@Default='-1']/@Path");
                    XPathNodeIterator nodeIterator = nav.Select(query);

                    if (nodeIterator.Count == 1)
                    {
                        nodeIterator.MoveNext();
                        path = nodeIterator.Current.Value;
                        path = Path.GetDirectoryName(path);
                    }
                }
                catch (Exception e)
                {
                    ReportInternalSoftwareError(GetExceptionMsg(e));
                }
            }
            return path;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each call adds another set of handlers, so it must be paired with UnhookCallback.
        /// UpdateDefaultUnitSet here needs ClientUnits to exist already.
        /// </summary>
        private void InitCallback()
        {
            if (Callback != null)
            {
                Callback.FocusLost += OnFocusLost;
                Callback.FocusObject += OnFocusObject;
                Callback.IsClosing += OnIsClosing;
                Callback.Destroy += OnDestroy;
                Callback.SimulationFinishedEvent += OnSimulationFinished;
                Callback.CaseDocLoadedEvent += OnCaseDocLoaded;
                Callback.Focus += OnFocus;
                Callback.DefaultUnitSetChanged += OnDefaultUnitSetChanged;
                UpdateDefaultUnitSet();
                Case.BasePath = DefaultDirectory;
            }
        }

        private void UnhookCallback()
        {
            if (Callback != null)
            {
                Callback.FocusLost -= OnFocusLost;
                Callback.FocusObject -= OnFocusObject;
                Callback.IsClosing -= OnIsClosing;
                Callback.Destroy -= OnDestroy;
                Callback.SimulationFinishedEvent -= OnSimulationFinished;
                Callback.CaseDocLoadedEvent -= OnCaseDocLoaded;
                Callback.Focus -= OnFocus;
                Callback.DefaultUnitSetChanged -= OnDefaultUnitSetChanged;
                // After this, ReportSomething is a no-op, DefaultDirectory falls back to the
                // working directory, and Callback members that are read without a null check will
                // throw.
                Callback = null;
            }
        }

        private void InitDefaultPersistentXML()
        {
            try
            {
                // A missing resource gives a null stream, and the StreamReader constructor then
                // throws; the catch reports it and DefaultPersistentXML stays null.
                using (
                    Stream responseStream = ExecutingAssembly.GetManifestResourceStream("O4W.Resources.O4WDeafultWell.xml"))
                {
                    using (
                        var reader = new StreamReader(responseStream)
                    )
                    {
                        DefaultPersistentXML = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                ReportInternalSoftwareError(GetExceptionMsg(e));
            }
        }

        private void InvokeProjectChanged()
        {
            // Raised with null event args.
            if (ProjectChanged != null)
                ProjectChanged.Invoke(this, null);
        }

        private void LabelChanged()
        {
            if (Callback != null)
                Callback.FlagDirty(Tag_e.OLGA_TAG_TREE_LABEL);
        }

        /// <summary>
        /// Only a failure to read the file returns false. Parsing happens in the PersistantDmlXML
        /// setter, which reports its own errors without rethrowing, so an unparsable file still
        /// returns true and leaves the Project as it was.
        /// </summary>
        private bool LoadXmlFromFile(String fileName)
        {
            try
            {
                using (var reader = new StreamReader(fileName))
                {
                    PersistantDmlXML = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                ReportInternalSoftwareError(GetExceptionMsg(e));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Focuses the first child unless it already has focus, and otherwise the second, so focus
        /// really changes and the previously focused child is validated. Requires a selected
        /// control.
        /// </summary>
        private void MoveFocusOnSelectedControl()
        {
            Control.ControlCollection controlCollection = ControlHandler.SelectedControl.Controls;
            if (controlCollection.Count > 0)
            {
                if (!controlCollection[0].Focused)
                {
                    controlCollection[0].Focus();
                    return;
                }

                if (controlCollection.Count > 1)
                {
                    controlCollection[1].Focus();
                }
            }
        }

        private void OnDefaultUnitSetChanged(object sender, EventArgs e)
        {
            UpdateDefaultUnitSet();
        }

        private void OnDestroy(object sender, EventArgs e)
        {
            if (Callback != null)
            {
                // The host removes this instance's objects before the subscriptions are released.
                Callback.RemoveObjects(InstanceID);
                UnhookCallback();
            }
        }

        /// <summary>
        /// Refreshes the plugin list and host data on entry. Unless the user has turned the warning
        /// off, it warns when the model was changed outside the editor. OlgaModelListener must
        /// exist, which requires InstanceID to have been set.
        /// </summary>
        private void OnFocus(object sender, EventArgs e)
        {
            UseVerticalLayout = false;
            RefreshPlugins();
            ReadDataFromSingletons();
            if (!UserSettings.DoNotShowWarningAgainWhenEnteringEditor
                && OlgaModelListener.IsModified)
            {
                var title = "Well editor - " + Label;
                object isChecked;
                CheckMessageBox.Show(
                    "The model has been changed outside the Well editor. If you regenerate the model using the Well editor, these changes will be overwritten.",
                    title, MessageBoxButtons.OK, out isChecked);
                // Convert.ToBoolean treats a null isChecked as false, so the warning stays on.
                UserSettings.DoNotShowWarningAgainWhenEnteringEditor = Convert.ToBoolean(isChecked);
            }
        }

        private void RefreshPlugins()
        {
            if (Callback != null)
            {
                _plugins = Callback.GetAllCompositePlugins();
            }
        }

        private void OnFocusLost(object sender, EventArgs e)
        {
            // Validates first so that the last edit counts toward DmlListener.IsModified.
            ControlHandler.ForceControlValidate(ControlHandler.SelectedControl as ContainerControl);
            if (!UserSettings.DoNotShowWarningAgainWhenLeavingEditor && DmlListener != null && DmlListener.IsModified && !_isClosing)
            {
                var title = "Well editor - " + Label;
                bool isChecked;
                DialogResult result = CheckMessageBox.Show(@"The model has changed since you last generated the well's OLGA model. Do you want to regenerate the model.", 
                    title,
                    "Don't show this option again (model will not be generated when leaving the editor)", MessageBoxButtons.YesNo, out isChecked);

                // The checkbox choice is stored whether the user answers Yes or No.
                UserSettings.DoNotShowWarningAgainWhenLeavingEditor = isChecked;

                if (result == DialogResult.Yes)
                    BuildAndSendCommands();
            }
        }

        /// <summary>
        /// Reads the object's type from /Keyword/Type, or from /NC/Type when the first query finds
        /// nothing. It navigates only when exactly one type is found, and otherwise ignores the
        /// request.
        /// </summary>
        private void OnFocusObject(object sender, FocusEventArgs e)
        {
            try
            {
                var xmlReader = new StringReader(e.ObjectXML);

                var doc = new XPathDocument(xmlReader);
                XPathNavigator nav = doc.CreateNavigator();

                String query = "/Keyword/Type";
                XPathNodeIterator nodeIterator = nav.Select(query);

                if (nodeIterator.Count == 0)
                {
                    query = "/NC/Type";
                    nodeIterator = nav.Select(query);
                }

                if (nodeIterator.Count != 1)
                    return;

                nodeIterator.MoveNext();
                string type = nodeIterator.Current.Value;

                ControlHandler.Navigate(type);
            }
            catch (Exception ex)
            {
                ReportInternalSoftwareError(GetExceptionMsg(ex));
            }
        }

        private void OnIsClosing(object sender, EventArgs e)
        {
            _isClosing = true;
        }

        private void ReadDataFromSingletons()
        {
            try
            {
                // Each flag is written only when it differs, so values that already match are not
                // reassigned.
                Options = new Options();
                if (Options.ConstructFromOlgaData(_olgaDataReader))
                {
                    if (Case.ApplicationData.O4WData.Conversion.UseSteadyStateCalc != Options.UseSteadyState)
                        Case.ApplicationData.O4WData.Conversion.UseSteadyStateCalc = Options.UseSteadyState;
                    if (Case.ApplicationData.O4WData.Conversion.UseDrillingFluid != Options.UseDrilling)
                        Case.ApplicationData.O4WData.Conversion.UseDrillingFluid = Options.UseDrilling;
                    if (Case.ApplicationData.O4WData.Conversion.UseInhibitor != Options.UseInhibitor)
                        Case.ApplicationData.O4WData.Conversion.UseInhibitor = Options.UseInhibitor;
                    if (Case.ApplicationData.O4WData.Conversion.Inhibitor != Options.Inhibitor)
                        Case.ApplicationData.O4WData.Conversion.Inhibitor = Options.Inhibitor;
                }
                
                var czFiles = new Files();
                if (czFiles.ConstructFromOlgaData(_olgaDataReader))
                {
                    var myFiles = new Files(Case.Operation.PvtFilename.ToArray());
                    // The comparison is order-sensitive: a host list [a, b] against a case list
                    // [b, a] counts as different and replaces the case list with [a, b].
                    if (!czFiles.PvtFileNames.SequenceEqual(myFiles.PvtFileNames))
                    {
                        // Notifications are switched off during Clear and Add; ResetBindings then
                        // raises one reset notification instead of one per item.
                        Case.Operation.PvtFilename.RaiseListChangedEvents = false;
                        Case.Operation.PvtFilename.Clear();
                        foreach (var file in czFiles.PvtFileNames)
                            Case.Operation.PvtFilename.Add(file);
                        Case.Operation.PvtFilename.RaiseListChangedEvents = true;
                        Case.Operation.PvtFilename.ResetBindings();
                    }
                }

                ExternalConnectionHandler.ConstructFromOlgaData(_olgaDataReader);

                IsTheOnlyObjectInTheCase = IsThisTheOnlyObjectInTheCase(_olgaDataReader, InstanceID.ToString());
            }
            catch (Exception ex)
            {
                ReportInternalSoftwareError(GetExceptionMsg(ex));
            }
        }

        private static bool IsThisTheOnlyObjectInTheCase(IOlgaDataReader olgaDataReader, string ownerId)
        {
            // All on an empty sequence is true, so a case with no FLOWPATH counts this instance as
            // the only object.
            return olgaDataReader.GetNCTags("FLOWPATH").All(
                fpTag => olgaDataReader.GetForeignOwnerIDForNC(fpTag) == ownerId);
        }

        internal void ReportInternalSoftwareError(String message)
        {
            // Errors go both to the host's message list and to the Windows event log; the log
            // entry is written even when there is no callback.
            ReportSomething(Report_e.MSG_ERROR, 1, Resources.Error1 + message);
            WriteToLog(Resources.Error1 + message, EventLogEntryType.Error);

        }

        internal void ReportSomething(Report_e eType, int errorId, String message)
        {
            if (Callback != null)
            {
                // Shifts every id into the 9000 range before it reaches the host; for example,
                // internal error 1 is reported as 9001.
                errorId += 9000;
                Callback.Report(eType, errorId, message);
            }
        }

        private void SaveProject(string fileName)
        {
            // Subscribers push their pending state into the Project before it is written.
            if (SerializeEvent != null)
                SerializeEvent.Invoke(this, null);

            using (var textWriter = new StreamWriter(fileName))
            {
                // CloseOutput makes the XmlWriter close the StreamWriter too, and the outer using
                // then disposes it again without harm.
                var xmlWriterSettings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Document, Indent = true, CloseOutput = true };
                using (XmlWriter writer = XmlWriter.Create(textWriter, xmlWriterSettings))
                {
                    Project.ToXml(writer);
                }
            }
        }

        private bool SaveXmlToFile(string fileName)
        {
            try
            {
                // Focus moves first so the last edit is committed; any write error is reported and
                // returns false.
                MoveFocusOnSelectedControl();
                SaveProject(fileName);
                return true;
            }
            catch (Exception ex)
            {
                ReportInternalSoftwareError(GetExceptionMsg(ex));
                return false;
            }
        }

        private void UpdateDefaultUnitSet()
        {
            // Compares the host's enum name with the set in use and reloads the units only on a
            // change, then re-registers the tokens and tells subscribers.
            String defaultUnitSet = Enum.GetName(typeof(DefaultUnitSet_e), Callback.DefaultUnitSet);
            if (defaultUnitSet != ClientUnits.DefaultUnitSet)
            {
                Stream strmDefaultUnits, strmClientUnits;
                // As in Initialize, strmClientUnits receives the embedded default resource and
                // strmDefaultUnits the user file, or null.
                ClientUnitStreams(out strmClientUnits, out strmDefaultUnits);

                ClientUnits.DefaultUnitSet = defaultUnitSet;
                ClientUnits.Load(strmClientUnits, strmDefaultUnits);
                ClientUnits.Converter = UnitConverter;
                RegisterUnits();
                InvokeProjectChanged();
            }
        }

        private String UserVarUnitPath
        {
            get
            {
                if ((Callback != null) && (Callback.UserAppDataPath != null))
                    return Path.Combine(Callback.UserAppDataPath, "O4WVarUnits.xml");

                // An empty path means no user unit file: ClientUnitStreams finds none and
                // SaveClientUnits writes none.
                return "";
            }
        }

        private String UserSettingsPath
        {
            get
            {
                if ((Callback != null) && (Callback.UserAppDataPath != null))
                    return Path.Combine(Callback.UserAppDataPath, "O4WSettings.xml");

                return "";
            }
        }

        private String PersistantDmlXML
        {
            get
            {
                // Subscribers update the Project before it is serialized, just as in SaveProject.
                if (SerializeEvent != null)
                    SerializeEvent.Invoke(this, null);
                return Project.ToXml();
            }

            set
            {
                try
                {
                    // The project is parsed into a local first, so a parse failure leaves the
                    // current Project untouched.
                    Project prj = Project.FromXml(value, new ProxyMessageBox());
                    Project = prj;
                }
                catch (Exception e)
                {
                    ReportInternalSoftwareError(GetExceptionMsg(e));
                }
            }
        }

        #endregion

        #region MessageBox methods

        private static bool ConfirmLoadWell()
        {
            // Called before any file is read, so cancelling changes nothing.
            return MessageBox.Show(@"Overwrite existing well input?", "Load new well",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
        }

        #endregion

        #region LoadSave methods

        private bool LoadWellFromFile(String fileName)
        {
            // The current well name is restored after loading, so the loaded file does not rename
            // this instance; Label itself is not changed here.
            var wellname = Case.CaseDescription.WellName;
            var returnValue = LoadXmlFromFile(fileName);

            if (returnValue)
            {
                Case.BasePath = DefaultDirectory;
                Case.CaseDescription.WellName = wellname;
                return true;
            }
            return false;
        }

        #endregion




        #region ICustomUI implementation

        /// <summary>
        /// ProjectChanged is raised when the Project or the unit set changes; SerializeEvent is
        /// raised just before the project is serialized.
        /// </summary>
        public event EventHandler ProjectChanged;
        public event EventHandler SerializeEvent;

        #endregion
    }
}
