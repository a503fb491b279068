/*
 * Holds a labelled geometry's start point and writes it as a GEOMETRY keyword under the tag's
 * parent. Each coordinate is converted from internal length units to the selected length unit.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class Geometry : ICommandBuilder
  {
    /// <summary>
    /// The values are stored once in readonly fields and exposed only through getters, so a
    /// Geometry cannot be moved after construction.
    /// </summary>
    public Geometry(string label, double xStart, double yStart, double zStart)
    {
      m_label   = label;
      m_xStart  = xStart;
      m_yStart  = yStart;
      m_zStart  = zStart;
    }

    readonly string m_label;
    readonly double m_xStart;
    readonly double m_yStart;
    readonly double m_zStart;

    public string Label
    {
      get { return m_label; }
    }

    public double XStart
    {
      get { return m_xStart; }
    }
    public double YStart
    {
      get { return m_yStart; }
    }
    public double ZStart
    {
      get { return m_zStart; }
    }
    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      // The keyword hangs under tag.ParentTag; when built as a FlowPath child, that parent is the
      // flow-path keyword.
      var geometryKeyword = cmds.AddKeyord("GEOMETRY",
                                           useGuid,
                                           tag.ParentTag);

      cmds.SetKey(geometryKeyword, "LABEL", Label);
      // All three coordinates use the same length token, so each is converted and labelled with
      // the same unit.
      cmds.SetKey(geometryKeyword, "XSTART", unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, XStart), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
      cmds.SetKey(geometryKeyword, "YSTART", unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, YStart), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
      cmds.SetKey(geometryKeyword, "ZSTART", unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, ZStart), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
    }

    #endregion
  }
}
