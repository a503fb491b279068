/*
 * Builds the well list for a library folder. It gathers the files with the resource-defined
 * extension and the .xml files, drops duplicate paths ignoring case, sorts by path ignoring case,
 * and loads each file as a project. A file whose load throws, or whose project has no case, is
 * left out; every other file gives one item built from its first case's description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dml;
using O4W.Properties;

namespace O4W.DataViewLayer
{
    /// <summary>Reads the well files (*.o4w, *.xml) of a library folder; files that are not wells are skipped.</summary>
    public class WellLibraryParser : IWellLibraryParser
    {
        public IList<WellLibraryDataViewItem> Parse(string location)
        {
            var items = new List<WellLibraryDataViewItem>();
            // A null, empty or missing folder gives an empty list instead of an exception.
            if (string.IsNullOrEmpty(location) || !Directory.Exists(location))
            {
                return items;
            }
            var files = Directory.GetFiles(location, "*." + Resources.FileExtension)
                .Concat(Directory.GetFiles(location, "*.xml"))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            foreach (var file in files)
            {
                var item = ReadWell(file);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        private static WellLibraryDataViewItem ReadWell(string fileName)
        {
            Project project;
            try
            {
                project = Project.FromXml(File.ReadAllText(fileName), null);
            }
            catch (Exception)
            {
                // Unreadable or not a well file.
                return null;
            }
            // A project with no case has no description to show.
            if (project == null || project.Case.Count == 0)
            {
                return null;
            }
            // Only the first case is listed; any later cases in the same file are ignored.
            var description = project.Case[0].CaseDescription;
            return new WellLibraryDataViewItem(fileName, description.WellName, description.FieldName, description.CreatorName,
                description.Description);
        }
    }
}
