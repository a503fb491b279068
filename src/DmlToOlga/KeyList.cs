/*
 * Collects numbers for one key and writes them as a single list on the tag's parent keyword,
 * converted with its unit token. Instead of writing, it clears that key when Clear is set, when no
 * values were added, or when any value is NaN.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class KeyList : ICommandBuilder
  {
    private readonly string       m_unitToken;
    private readonly List<double> m_values;
    private          bool         m_clearKey;
    private          string       m_keyName;

    public KeyList(string keyName, string unitToken)
    {
      m_keyName   = keyName;
      m_unitToken = unitToken;
      m_values    = new List<double>();
      m_clearKey  = false;
    }

    public void Add(double val)
    {
      m_values.Add(val);
    }

    public bool Clear
    {
      get { return m_clearKey; }
      set { m_clearKey = value; }
    }

    /// <summary>
    /// KeyName can only be changed, not read; a new name applies on the next BuildCommands.
    /// </summary>
    public string KeyName
    {
      set { m_keyName = value; }
    }

    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      if (m_clearKey || m_values.Count == 0)
      {
        cmds.ClearKey(tag.ParentTag, m_keyName);
        return;
      }

      // A single NaN anywhere clears the whole key rather than writing the other values.
      var hasNaN = false;
      foreach (var d in m_values)
      {
        if (double.IsNaN(d))
        {
          hasNaN = true;
          break;
        }
      }
      if (hasNaN)
      {
        cmds.ClearKey(tag.ParentTag, m_keyName);
        return;
      }
      // A null or empty unit token means the values are written raw, with an empty unit.
      if (string.IsNullOrEmpty(m_unitToken))
      {
        cmds.SetKey(tag.ParentTag, m_keyName, m_values, "");
      }
      else
      {
        cmds.SetKey(tag.ParentTag, m_keyName, unitHandler.ConvertToClient(m_unitToken, m_values), unitHandler.GetSelectedUnit(m_unitToken));
      }
    }

    #endregion
  }
}
