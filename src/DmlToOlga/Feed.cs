/*
 * Writes one FEED keyword with a label and parallel component and mass-fraction lists. One
 * constructor starts both lists empty; the other seeds them with a single component.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class Feed : ICommandBuilder
  {
    public Feed(string label)
    {
      Label = label;
      Components = new List<string>();
      MassFraction = new List<double>();
    }

    public Feed(string label, string component, double massFraction)
    {
      Label = label;
      Components = new List<string> { component };
      MassFraction = new List<double> { massFraction };
    }

    private List<string> Components { get; set; }
    private string Label { get; set; }
    private List<double> MassFraction { get; set; }

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      // The keyword always uses a GUID and the singleton instance, ignoring useGuid and tag. Mass
      // fractions are written with an empty unit.
      string ft = cmds.AddKeyord(Ident.FEED, true, StaticInstanceId_e.SingletonA);
      cmds.SetKey(ft, Ident.LABEL, Label);
      cmds.SetKey(ft, Ident.COMPONENT, Components);
      cmds.SetKey(ft, Ident.MASSFRACTION, MassFraction, string.Empty);
    }
  }
}
