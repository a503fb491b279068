/*
 * Holds the PVT file names for the FILES keyword, taken either from the constructor or from the
 * FILES singleton in OLGA data, and writes them as PVTFILE.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class Files : ICommandBuilder, IConstructFromOlgaData
  {
    private string[] m_pvtFileNames;

    public Files()
    {

    }

    /// <summary>
    /// Backslashes become forward slashes, so a\b.tab becomes a/b.tab. A null array throws on
    /// Length.
    /// </summary>
    public Files(string[] i_pvtFileNames)
    {
      m_pvtFileNames = new string[i_pvtFileNames.Length];
      for (int i = 0; i < i_pvtFileNames.Length; ++i)
      {
        m_pvtFileNames[i] = i_pvtFileNames[i].Replace("\\", "/");
      }
    }

    public string[] PvtFileNames
    {
      get
      {
        return m_pvtFileNames;
      }
    }

    public bool ConstructFromOlgaData(IOlgaDataReader i_OlgaDataReader)
    {
      List<string> result;
      // If the key is not found, the method returns false and keeps the earlier names, which are
      // null after the default constructor.
      if (i_OlgaDataReader.GetKeyValuesFromSingleton("FILES", Ident.PVTFILE, out result))
      {
        m_pvtFileNames = result.ToArray();
        return true;
      }
      return false;
    }

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag tag,
                              bool useGuid,
                              Commands cmds)
    {
      string blockTag = cmds.AddKeyord(Ident.FILES, false, StaticInstanceId_e.SingletonA);
      cmds.SetKey(blockTag, Ident.PVTFILE, PvtFileNames);
    }
  }
}
