/*
 * Base for equipment keyword builders. It keeps the equipment label and, when the point of
 * interest has plot variables, a trend-data keyword whose equipment label follows every Label
 * change.
 */
using Dml;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class EquipmentKeywordBase : IAdvancedSimOptions, ILabel
  {
    protected TrendDataKeyword TrendDataObj;
    private string _label;

    internal EquipmentKeywordBase(IPointOfInterest poi, string equipmentType, string label)
    {
      _label = label;
      // With no plot variables TrendDataObj stays null, so derived builders must check it.
      if (poi.PlotVariables.Count > 0)
      {
        TrendDataObj = new TrendDataKeyword(poi, equipmentType, Label);
      }
    }

    public virtual bool UseThreePhase()
    {
      return false;
    }

    public virtual bool UseDrillingFluid()
    {
      return false;
    }

    public string Label
    {
      get
      {
        return _label;
      }
      set
      {
        _label = value;
        if (TrendDataObj != null)
        {
          TrendDataObj.EquipmentLabel = value;
        }
      }
    }
  }
}
