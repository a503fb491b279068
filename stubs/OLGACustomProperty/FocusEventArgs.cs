// Stand-in for the host plug-in API OLGACustomProperty (see README): the object the host asks the editor to show.
using System;

namespace OLGACustomProperty
{
    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(string objectXml)
        {
            ObjectXML = objectXml;
        }

        /// <summary>&lt;Keyword&gt;&lt;Type&gt;T&lt;/Type&gt;&lt;/Keyword&gt; or &lt;NC&gt;&lt;Type&gt;T&lt;/Type&gt;&lt;/NC&gt;.</summary>
        public string ObjectXML { get; }
    }
}
