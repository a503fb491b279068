/*
 * Builds a NODE keyword of type CLOSED, PRESSURE or INTERNAL at a point and registers it in the
 * shared tag dictionary by label. Pressure nodes carry a boundary-condition time series whose
 * columns are held in KeyList objects. BuildCommands decides from the total-fraction, inhibitor
 * and drilling-fluid flags which fraction columns to write and which to clear, and writes them as
 * keys of this node. Fluid is written for every type except closed nodes.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class Node : ICommandBuilder
  {
    public enum Type_e
    {
      #region CLOSED
      CLOSED,
      #endregion
      #region PRESSURE
      PRESSURE,
      #endregion
      #region INTERNAL
      INTERNAL,
      #endregion
    } ;

    public Node(string label, Type_e type, double x, double y, double z)
    {
      Label = label;
      m_type = type;
      m_x = x;
      m_y = y;
      m_z = z;
    }

    public Node(string label, Type_e type, double x, double y, double z, string fluid)
      : this(label, type, x, y, z)
    {
      Fluid = fluid;
    }

    /// <summary>
    /// Only this constructor fills the time series. Nodes made with the other constructors have
    /// empty KeyLists, which clear their keys when built.
    /// </summary>
    public Node(string label, Type_e type, double x, double y, double z,
        bool useInhibitor, bool useDrillingFluidCaseProperty, Dml.BoundaryCondition bc, string wellTag)
      : this(label, type, x, y, z)
    {
      Fluid = DmlToOlgaConverter.RemovePvtFileName(bc.FluidTag);
      // Drilling fluid is used only when both the case option and the boundary condition allow it.
      m_useDrillingFluid = useDrillingFluidCaseProperty && bc.UseDrillingFluid;
      var sourceDrillingFuildTag = DmlToOlgaConverter.RemovePvtFileName(bc.DrillingFluidTag);
      m_drillingFluid = LabelNames.DecoratedDrillingFluidLabel(sourceDrillingFuildTag, wellTag);

      m_useTotalFractions  = bc.UseTotalFractions;
      m_useInhibitor       = useInhibitor;

      // Each time step adds one value to every column, so all columns have the same length. A NaN
      // in one column clears only that key.
      foreach (var bcData in bc.BoundaryConditionTimeSerie)
      {
        m_time.Add(bcData.Time);
        m_pressure.Add(bcData.Pressure);
        m_temperature.Add(bcData.Temperature);
        m_gasFraction.Add(bcData.GasFraction);
        m_waterFraction.Add(bcData.WaterFraction);
        m_totalWaterFraction.Add(bcData.TotalWaterFraction);
        m_inhibitorFraction.Add(bcData.InhibitorFraction);
        m_totalInhibitorFraction.Add(bcData.TotalInhibitorFraction);
      }
    }

    readonly string    m_drillingFluid;
    readonly bool      m_useDrillingFluid;
    readonly Type_e    m_type;
    readonly bool      m_useInhibitor;
    readonly bool      m_useTotalFractions;
    readonly double    m_x;
    readonly double    m_y;
    readonly double    m_z;

    public string Label { get; private set; }
    /// <summary>
    /// ModifiedLabel, when set, replaces Label in the written LABEL key, but the dictionary key and
    /// the uniqueness check always use Label.
    /// </summary>
    public string ModifiedLabel { private get; set; }
    public string Fluid { get; set; }

    #region ICommandBuilder Members
    /// <summary>
    /// Each column already knows its key name and unit token, so BuildCommands only sets Clear and
    /// passes the sub-tag.
    /// </summary>
    readonly KeyList m_gasFraction       = new KeyList("GASFRACTION",      O4WConversionToken.FractionUnitToken);
    readonly KeyList m_inhibitorFraction = new KeyList("INHIBFRACTION", O4WConversionToken.FractionUnitToken);
    readonly KeyList m_pressure          = new KeyList("PRESSURE",         O4WConversionToken.PressureUnitToken);
    readonly KeyList m_temperature       = new KeyList("TEMPERATURE",      O4WConversionToken.TemperatureUnitToken);
    readonly KeyList m_time              = new KeyList("TIME",             O4WConversionToken.TimeUnitToken);
    readonly KeyList m_totalInhibitorFraction = new KeyList("TOTALINHIBFRACTION", O4WConversionToken.FractionUnitToken);
    readonly KeyList m_totalWaterFraction = new KeyList("TOTALWATERFRACTION", O4WConversionToken.FractionUnitToken);
    readonly KeyList m_waterFraction     = new KeyList("WATERFRACTION",    O4WConversionToken.FractionUnitToken);

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      // The upper-cased type name is passed both when adding the keyword and as the TYPE key.
      var nodeType = m_type.ToString().ToUpper();
      var nodeKeyword = cmds.AddNC("NODE", true,
                                   "TYPE", nodeType);

      cmds.SetKey(nodeKeyword, "LABEL", string.IsNullOrEmpty(ModifiedLabel) ? Label : ModifiedLabel);
      cmds.SetKey(nodeKeyword, "TYPE",  nodeType);
      cmds.SetKey(nodeKeyword, "X",     unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, m_x), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
      cmds.SetKey(nodeKeyword, "Y",     unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, m_y), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
      cmds.SetKey(nodeKeyword, "Z",     unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, m_z), unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));

      // The subTag makes each KeyList write its values onto this node keyword.
      if (m_type == Type_e.PRESSURE)
      {
        var subTag = new Tag
          {
            ParentTag     = nodeKeyword,
            TagDictionary = tag.TagDictionary
          };

        m_time.BuildCommands(unitHandler, subTag, true, cmds);
        m_pressure.BuildCommands(unitHandler, subTag, true, cmds);
        m_temperature.BuildCommands(unitHandler, subTag, true, cmds);

        // use_total_fractions true, then false
        //   then clear non-total fraction.
        // use_total_fractions false, then true
        //   then clear total fractions.
        m_waterFraction.Clear         = m_useTotalFractions;
        m_totalWaterFraction.Clear    = !m_useTotalFractions;

        // Inhibitor fraction is written only when inhibitors are on and total fractions are off,
        // and total inhibitor fraction only when both are on. Example: total fractions true and
        // inhibitor false clears both inhibitor columns.
        m_inhibitorFraction.Clear     = (m_useTotalFractions  || !m_useInhibitor);
        m_totalInhibitorFraction.Clear=  !m_useTotalFractions || !m_useInhibitor;

        //If the boundaryCondition has drillingFluid and in OLGA's Options case property we do not use DrillngFLuid dml fails
        var clearDrillingFluid = true;
        // With drilling fluid, the gas, water and total water fractions are all cleared, but the
        // inhibitor columns keep the settings made above.
        if (m_useDrillingFluid)
        {
          clearDrillingFluid = false;

          m_gasFraction.Clear = true;
          m_waterFraction.Clear = true;
          m_totalWaterFraction.Clear = true;      
        }

        m_gasFraction.BuildCommands(unitHandler, subTag, true, cmds);
        m_waterFraction.BuildCommands(unitHandler, subTag, true, cmds);
        m_totalWaterFraction.BuildCommands(unitHandler, subTag, true, cmds);
        m_inhibitorFraction.BuildCommands(unitHandler, subTag, true, cmds);
        m_totalInhibitorFraction.BuildCommands(unitHandler, subTag, true, cmds);

        if (clearDrillingFluid)
        {
          cmds.ClearKey(nodeKeyword, "DRILLINGFLUID");
        }
        else
        {
          cmds.SetKey(nodeKeyword, "DRILLINGFLUID", m_drillingFluid);
        }
      }

      // Closed nodes get FLUID neither set nor cleared; other types clear it when Fluid is null or
      // empty.
      if (m_type != Type_e.CLOSED)
      {
        if (string.IsNullOrEmpty(Fluid))
        {
          cmds.ClearKey(nodeKeyword, "FLUID");
        }
        else
        {
          cmds.SetKey(nodeKeyword, "FLUID", Fluid);
        }
      }

      // The uniqueness check runs after all keys are written, so a duplicate label throws with the
      // node already added to cmds.
      if ( tag.TagDictionary.ContainsKey(TagDictionaryKeys.GetNodeKey(Label)) )
      {
        throw new System.Exception("The node label '" + Label + "' is not unique.");
      }
      tag.TagDictionary[TagDictionaryKeys.GetNodeKey(Label)] = nodeKeyword;
    }

    #endregion
  }
}
