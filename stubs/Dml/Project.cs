// Stand-in for the well data model library Dml (see README): project root, case, plug-in application data and XML persistence.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>Root of the data model: a list of cases (the plug-in uses Case[0]).</summary>
    [XmlRoot("DmlProject")]
    public partial class Project
    {
        private static XmlSerializer _serializer;

        [ThreadStatic]
        private static bool _loading;

        public Project()
        {
            Case = new BindingList<Case>();
        }

        public BindingList<Case> Case { get; }

        /// <summary>True while FromXml runs: constructors then leave per-tubing lists empty for the reader to fill.</summary>
        internal static bool Loading
        {
            get { return _loading; }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(Project));
                }
                return _serializer;
            }
        }

        /// <summary>Reads a project written by ToXml. Unknown elements and attributes are reported through messageBox.</summary>
        public static Project FromXml(string xml, IMessageBox messageBox)
        {
            var unknown = new List<string>();
            var serializer = Serializer;
            XmlElementEventHandler onElement = (s, e) =>
                unknown.Add(string.Format("Unknown element <{0}> (line {1})", e.Element.Name, e.LineNumber));
            XmlAttributeEventHandler onAttribute = (s, e) =>
            {
                if (e.Attr.NamespaceURI != XmlSchema.InstanceNamespace && e.Attr.NamespaceURI != "http://www.w3.org/2000/xmlns/")
                {
                    unknown.Add(string.Format("Unknown attribute {0} (line {1})", e.Attr.Name, e.LineNumber));
                }
            };
            Project project;
            serializer.UnknownElement += onElement;
            serializer.UnknownAttribute += onAttribute;
            _loading = true;
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    project = (Project)serializer.Deserialize(reader);
                }
            }
            finally
            {
                _loading = false;
                serializer.UnknownElement -= onElement;
                serializer.UnknownAttribute -= onAttribute;
            }
            foreach (var dmlCase in project.Case)
            {
                dmlCase.Complete();
            }
            if (unknown.Count > 0 && messageBox != null)
            {
                messageBox.Show(string.Join(Environment.NewLine, unknown.Distinct().Take(20)), "Reading well data");
            }
            return project;
        }

        public string ToXml()
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                ToXml(writer);
            }
            return builder.ToString();
        }

        public void ToXml(XmlWriter writer)
        {
            Serializer.Serialize(writer, this);
        }
    }

    /// <summary>
    /// One well case. The constructor builds the whole tree; lists indexed per tubing string (Well.Tubing,
    /// Production.ProductionBoundaryCondition/ProductionFluidTag, StartupConditions.DrillstringConditions,
    /// TemperatureProperties.TubingTemperature) start with one entry (single tubing) and are kept as long as
    /// Well.Tubing when tubing strings are added or removed.
    /// </summary>
    public partial class Case : DmlObject
    {
        private ApplicationData _applicationData;
        private CaseDescription _caseDescription;
        private Well _well;
        private TemperatureProperties _temperatureProperties;
        private Geology _geology;
        private Production _production;
        private Operation _operation;

        public Case()
        {
            ApplicationData = new ApplicationData();
            CaseDescription = new CaseDescription();
            Well = new Well();
            TemperatureProperties = new TemperatureProperties();
            Geology = new Geology();
            Production = new Production();
            Operation = new Operation();
            if (!Project.Loading)
            {
                Complete();
            }
        }

        public ApplicationData ApplicationData
        {
            get { return _applicationData; }
            set { Set(ref _applicationData, value); }
        }

        public CaseDescription CaseDescription
        {
            get { return _caseDescription; }
            set { Set(ref _caseDescription, value); }
        }

        public Well Well
        {
            get { return _well; }
            set
            {
                if (_well != null)
                {
                    _well.Tubing.ListChanged -= OnTubingListChanged;
                }
                Set(ref _well, value);
                if (_well != null)
                {
                    _well.Case = this;
                    _well.Tubing.ListChanged += OnTubingListChanged;
                }
            }
        }

        public TemperatureProperties TemperatureProperties
        {
            get { return _temperatureProperties; }
            set { Set(ref _temperatureProperties, value); }
        }

        public Geology Geology
        {
            get { return _geology; }
            set { Set(ref _geology, value); }
        }

        public Production Production
        {
            get { return _production; }
            set { Set(ref _production, value); }
        }

        public Operation Operation
        {
            get { return _operation; }
            set { Set(ref _operation, value); }
        }

        /// <summary>Folder relative PVT file names are resolved against; set by the host after loading, not stored.</summary>
        [XmlIgnore]
        public string BasePath { get; set; }

        /// <summary>Depth (m below the depth reference) of the ground surface; stored in Well.WellTopology.</summary>
        [XmlIgnore]
        public double SurfaceLevel
        {
            get { return Well.WellTopology.SurfaceLevel; }
            set { Well.WellTopology.SurfaceLevel = value; }
        }

        /// <summary>Depth (m below the depth reference) of the mean sea level; stored in Well.WellTopology.</summary>
        [XmlIgnore]
        public double MeanSeaLevel
        {
            get { return Well.WellTopology.MeanSeaLevel; }
            set { Well.WellTopology.MeanSeaLevel = value; }
        }

        /// <summary>Depth (m below the depth reference) of the sea bed; stored in Well.WellTopology.</summary>
        [XmlIgnore]
        public double SeaBedLevel
        {
            get { return Well.WellTopology.SeaBedLevel; }
            set { Well.WellTopology.SeaBedLevel = value; }
        }

        /// <summary>The tubing strings of the well (same list as Well.Tubing).</summary>
        [XmlIgnore]
        public BindingList<Tubing> Tubingstrings
        {
            get { return Well.Tubing; }
        }

        /// <summary>Fills parts a reader left out and sizes the per-tubing lists to Well.Tubing (at least one tubing).</summary>
        public void Complete()
        {
            if (ApplicationData == null)
            {
                ApplicationData = new ApplicationData();
            }
            if (ApplicationData.O4WData == null)
            {
                ApplicationData.O4WData = new O4WData();
            }
            if (Well.Tubing.Count == 0)
            {
                Well.Tubing.Add(new Tubing { Name = "Tubing" });
            }
            SynchronizePerTubingLists(-1);
            Well.Survey.CalculateXYZ(0);
        }

        private void OnTubingListChanged(object sender, ListChangedEventArgs e)
        {
            if (Project.Loading)
            {
                return;
            }
            SynchronizePerTubingLists(e.ListChangedType == ListChangedType.ItemDeleted ? e.NewIndex : -1);
        }

        /// <summary>Pads (or trims, removing entry deletedIndex first) every per-tubing list to Well.Tubing.Count.</summary>
        private void SynchronizePerTubingLists(int deletedIndex)
        {
            var count = Well.Tubing.Count;
            Resize(Production.ProductionBoundaryCondition, count, deletedIndex, () => new BoundaryCondition());
            Resize(Production.ProductionFluidTag, count, deletedIndex, () => string.Empty);
            Resize(Operation.StartupConditions.DrillstringConditions, count, deletedIndex, () => new DrillstringCondition());
            Resize(TemperatureProperties.TubingTemperature, count, deletedIndex, () => new TemperatureProfile());
        }

        private static void Resize<T>(IList<T> list, int count, int deletedIndex, Func<T> create)
        {
            if (list.Count > count && deletedIndex >= 0 && deletedIndex < list.Count)
            {
                list.RemoveAt(deletedIndex);
            }
            while (list.Count > count)
            {
                list.RemoveAt(list.Count - 1);
            }
            while (list.Count < count)
            {
                list.Add(create());
            }
        }
    }

    public partial class ApplicationData : DmlObject
    {
        private O4WData _o4WData = new O4WData();

        /// <summary>The plug-in's own data; may be null in a read file (the plug-in then creates it).</summary>
        public O4WData O4WData
        {
            get { return _o4WData; }
            set { Set(ref _o4WData, value); }
        }
    }

    /// <summary>Data the plug-in keeps with the case: conversion settings, dirty flag, plot layout.</summary>
    public partial class O4WData : DmlObject
    {
        private O4WDataConversion _conversion = new O4WDataConversion();
        private ModelState _modelState = new ModelState();
        private O4WDataPlot _plot = new O4WDataPlot();

        public O4WDataConversion Conversion
        {
            get { return _conversion; }
            set { Set(ref _conversion, value); }
        }

        public ModelState ModelState
        {
            get { return _modelState; }
            set { Set(ref _modelState, value); }
        }

        public O4WDataPlot Plot
        {
            get { return _plot; }
            set { Set(ref _plot, value); }
        }
    }

    public partial class ModelState : DmlObject
    {
        private bool _dmlModified;

        /// <summary>The case's dirty flag (persisted with the case).</summary>
        public bool DmlModified
        {
            get { return _dmlModified; }
            set { Set(ref _dmlModified, value); }
        }
    }

    public partial class O4WDataPlot : DmlObject
    {
        private PlotUnits _units = new PlotUnits();
        private int _timevalueIdx = -1;

        public O4WDataPlot()
        {
            FlowpathLocations = new BindingList<FlowpathLocation>();
            PlotLayouts = new BindingList<PageLayout>();
        }

        /// <summary>Where each converted flow path lies in the well; rebuilt on every conversion.</summary>
        public BindingList<FlowpathLocation> FlowpathLocations { get; }

        /// <summary>[0] default page, [1] designer custom page, [2..] user pages.</summary>
        public BindingList<PageLayout> PlotLayouts { get; }

        public PlotUnits Units
        {
            get { return _units; }
            set { Set(ref _units, value); }
        }

        public int TimevalueIdx
        {
            get { return _timevalueIdx; }
            set { Set(ref _timevalueIdx, value); }
        }
    }

    public partial class PlotUnits : DmlObject
    {
        private string _depth = "m";
        private string _time = "s";
        private string _originalDepth = "m";
        private string _originalTime = "s";

        public string Depth
        {
            get { return _depth; }
            set { Set(ref _depth, value ?? string.Empty); }
        }

        public string Time
        {
            get { return _time; }
            set { Set(ref _time, value ?? string.Empty); }
        }

        public string OriginalDepth
        {
            get { return _originalDepth; }
            set { Set(ref _originalDepth, value ?? string.Empty); }
        }

        public string OriginalTime
        {
            get { return _originalTime; }
            set { Set(ref _originalTime, value ?? string.Empty); }
        }
    }

    public partial class FlowpathLocation : DmlObject
    {
        private string _name = string.Empty;
        private bool _fromBottomToTop;
        private double _inletDepth;
        private double _horizontalDistanceAtTop;

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public bool FromBottomToTop
        {
            get { return _fromBottomToTop; }
            set { Set(ref _fromBottomToTop, value); }
        }

        /// <summary>MD (m) of the flow path inlet.</summary>
        public double InletDepth
        {
            get { return _inletDepth; }
            set { Set(ref _inletDepth, value); }
        }

        /// <summary>Horizontal distance (m) of the flow path's top.</summary>
        public double HorizontalDistanceAtTop
        {
            get { return _horizontalDistanceAtTop; }
            set { Set(ref _horizontalDistanceAtTop, value); }
        }
    }

    public partial class PageLayout : DmlObject
    {
        private string _title = string.Empty;
        private string _layout = string.Empty;

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        public string Layout
        {
            get { return _layout; }
            set { Set(ref _layout, value); }
        }
    }

    public partial class CaseDescription : DmlObject
    {
        private string _wellName = string.Empty;
        private string _fieldName = string.Empty;
        private string _creatorName = string.Empty;
        private string _description = string.Empty;

        public string WellName
        {
            get { return _wellName; }
            set { Set(ref _wellName, value); }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { Set(ref _fieldName, value); }
        }

        public string CreatorName
        {
            get { return _creatorName; }
            set { Set(ref _creatorName, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value); }
        }
    }
}
