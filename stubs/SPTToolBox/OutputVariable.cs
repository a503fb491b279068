// Stand-in for SPTToolBox.OutputVariable/OutputVariableCollection of the toolbox library (see README): the host's list of output variables, read with XmlSerializer.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SPTToolBox
{
    /// <summary>
    /// One output variable of the host, e.g.
    /// <c>&lt;OutputVariable Name="PT" Description="Pressure" Group="Branch" Flags="Profile Trend OutPoint" /&gt;</c>.
    /// Flags names the containers (output kinds) the variable may be used in.
    /// </summary>
    public class OutputVariable
    {
        [Flags]
        public enum ContainerFlags : ushort
        {
            Profile = 1,
            Trend = 2,
            OutPoint = 4
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Group { get; set; }

        [XmlAttribute]
        public ContainerFlags Flags { get; set; }
    }

    /// <summary>
    /// Root element <c>OutputVariableCollection</c> holding <c>OutputVariable</c> elements.
    /// </summary>
    [XmlRoot("OutputVariableCollection")]
    public class OutputVariableCollection : List<OutputVariable>
    {
    }
}
