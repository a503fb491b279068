/*
 * Emits a FLOWPATH keyword with this label and registers it in the shared tag dictionary, so later
 * builders can find it by label. It then has every object in OlgaObjects build its own commands
 * beneath it.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class FlowPath : IObjectWithLabel,
                   ICommandBuilder
  {
    public FlowPath(string label)
    {
      Label = label;

      OlgaObjects = new List<ICommandBuilder>();
    }

    public string              Label      { get; set; }
    public List<ICommandBuilder> OlgaObjects { get; private set; }

    public virtual void BuildCommands(IUnitHandler unitHandler,
                                      ITag         tag,
                                      bool         useGuid,
                                      Commands     cmds)
    {
      var flowPathKeyword = cmds.AddNC("FLOWPATH", true);

      cmds.SetKey(flowPathKeyword, "LABEL", Label);

      // A second flow path with the same label throws here. The check runs after AddNC, so the new
      // FLOWPATH keyword is already in cmds when it throws.
      if ( tag.TagDictionary.ContainsKey(TagDictionaryKeys.GetFlowpathKey(Label)) )
      {
        throw new Exception("The flowpath label '" + Label + "' is not unique.");
      }
      tag.TagDictionary[TagDictionaryKeys.GetFlowpathKey(Label)] = flowPathKeyword;

      // Children get a new tag whose parent is this flow path but which shares the same
      // dictionary, so their registrations are seen by every other builder.
      var subTag = new Tag
      {
        ParentTag     = flowPathKeyword,
        TagDictionary = tag.TagDictionary
      };

      foreach (var o in OlgaObjects)
      {
        o.BuildCommands(unitHandler, subTag, true, cmds); //Use an enforced Guid
      }
    }
  }
}
