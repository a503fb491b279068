// Stand-in for the well data model library Dml (see README): the repository (library) of tubular components.
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>Library of pipe types (casings, tubing joints...) the editor pages pick from.</summary>
    [XmlRoot("TubularRepository")]
    public partial class Repository
    {
        private static XmlSerializer _serializer;

        public Repository()
        {
            TubularComponents = new BindingList<TubularComponentType>();
        }

        public BindingList<TubularComponentType> TubularComponents { get; }

        private static XmlSerializer Serializer
        {
            get { return _serializer ?? (_serializer = new XmlSerializer(typeof(Repository))); }
        }

        /// <summary>Adds a copy of component unless one with the same Name is already there.</summary>
        public void AddUniqueRepository(TubularJointedComponent component)
        {
            if (component == null || TubularComponents.Any(c => c.Name == component.Name))
            {
                return;
            }
            TubularComponents.Add(component.Clone());
        }

        public static Repository FromXml(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (Repository)Serializer.Deserialize(reader);
            }
        }

        public string ToXml()
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                Serializer.Serialize(writer, this);
            }
            return builder.ToString();
        }
    }
}
