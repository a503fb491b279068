/*
 * Adds more child objects to a flow path that was built earlier, without emitting a FLOWPATH
 * keyword of its own. It looks up that flow path's keyword by label in the shared tag dictionary
 * and builds each child under it. The FlowPath with this label must be built first, or the
 * dictionary lookup throws.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class FlowpathObjects : FlowPath
  {
    public FlowpathObjects(string label) : base(label)
    {
    }

    public override void BuildCommands(IUnitHandler unitHandler,
                                       ITag         tag,
                                       bool         useGuid,
                                       Commands     cmds)
    {
      // Find Guid for Flowpath
      var fpGuid = tag.TagDictionary[TagDictionaryKeys.GetFlowpathKey(Label)];

      var subTag = new Tag
      {
        ParentTag     = fpGuid,
        TagDictionary = tag.TagDictionary
      };

      foreach (var o in OlgaObjects)
      {
        o.BuildCommands(unitHandler, subTag, true, cmds); //Use an enforced Guid
      }
    }
  }
}
