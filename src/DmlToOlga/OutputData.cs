/*
 * Wraps a list of output variables, each a ValueUnit, and writes them as the VARIABLE key of one
 * OUTPUTDATA keyword under the tag's parent.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class OutputData : ICommandBuilder
  {
    readonly List<ValueUnit> m_variables;

    /// <summary>
    /// The given list is stored by reference, so later changes to it show up in Variables and in
    /// the output.
    /// </summary>
    public OutputData(List<ValueUnit> i_variables)
    {
      m_variables = i_variables;
    }

    /// <summary>
    /// Each string becomes a ValueUnit through its string constructor, in the order given.
    /// </summary>
    public OutputData(string[] i_variables)
    {
      m_variables = new List<ValueUnit>();
      foreach (var var in i_variables)
      {
        m_variables.Add(new ValueUnit(var));
      }
    }

    public List<ValueUnit> Variables
    {
      get { return m_variables; }
    }

#region ICommandBuilder Members
    
    public void BuildCommands(IUnitHandler unitHandler, 
                              ITag         tag, 
                              bool         useGuid, 
                              Commands     cmds)
    {
      var variables = cmds.AddKeyord("OUTPUTDATA", useGuid, tag.ParentTag);
      cmds.SetOutputVariables(variables, "VARIABLE", Variables);
    }

#endregion
  }
}
