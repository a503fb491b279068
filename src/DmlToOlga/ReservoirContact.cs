/*
 * Builds a RESERVOIRCONTACT keyword for a reservoir inflow. It names its IPR and its top and
 * bottom positions by adding fixed suffixes to its label, and holds pressure, temperature,
 * fluid-ratio and injectivity time series. The constructor records interpolation, coefficient and
 * injectivity settings, fills every series from each time section, and decides three-phase use.
 * BuildCommands marks all series except TIME as cleared, un-clears those the settings require,
 * then passes cleared series to KeyList.BuildCommands before kept ones. DrillingFluidKeyword
 * separately writes a DRILLINGFLUID block.
 */
using System.Collections.Generic;
using Dml;
using Dml.Extensions;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class ReservoirContact : EquipmentKeywordBase, ICommandBuilder
  {
    /// <summary>
    /// Names derived from the label, exposed through TopPos, BottomPos and Ipr and written into the
    /// block.
    /// </summary>
    private readonly string m_topPos;
    private readonly string m_ipr;
    private readonly string m_bottomPos;
    /// <summary>
    /// Forced false for a contact that is not an inflow zone.
    /// </summary>
    private readonly bool m_useInterpolation;
    private readonly bool m_useIsothermal;
    private readonly bool m_usePhaseWiseInjectivity;
    /// <summary>
    /// Becomes true once any section has positive water content under a used water key; it is never
    /// reset.
    /// </summary>
    private readonly bool m_useThreePhase;
    /// <summary>
    /// Set only for inflow zones; decides between writing and clearing COEFTYPE.
    /// </summary>
    private readonly bool m_useCoeffType;
    private readonly InflowZoneInterpolation m_interpolation;
    private readonly PICoeffTypeDef m_piCoeffType;
    private readonly ReservoirInflowUsedProperties m_usedProps = new ReservoirInflowUsedProperties();

    /// <summary>
    /// Holds all series in a fixed order; BuildCommands walks it to set Clear flags and to emit
    /// keys in two passes.
    /// </summary>
    private readonly List<KeyList> m_keys = new List<KeyList>();
    private readonly KeyList m_time =
      new KeyList("TIME", O4WConversionToken.TimeUnitToken);
    private readonly KeyList m_pressure =
      new KeyList("PRESSURE", O4WConversionToken.PressureUnitToken);
    private readonly KeyList m_temperature =
      new KeyList("TEMPERATURE",
                  O4WConversionToken.TemperatureUnitToken);
    private readonly KeyList m_topPressure =
      new KeyList("TOPPRESSURE", O4WConversionToken.PressureUnitToken);
    private readonly KeyList m_topTemperature =
      new KeyList("TOPTEMPERATURE",
                  O4WConversionToken.TemperatureUnitToken);
    private readonly KeyList m_bottomPressure =
      new KeyList("BOTTOMPRESSURE",
                  O4WConversionToken.PressureUnitToken);
    private readonly KeyList m_bottomTemperature =
      new KeyList("BOTTOMTEMPERATURE",
                  O4WConversionToken.TemperatureUnitToken);
    private readonly KeyList m_cgr =
      new KeyList("CGR", O4WConversionToken.CondensateGasRatioUnitToken);
    private readonly KeyList m_gorst =
      new KeyList("GORST", O4WConversionToken.GorstUnitToken);
    private readonly KeyList m_wgr =
      new KeyList("WGR", O4WConversionToken.CondensateGasRatioUnitToken);
    private readonly KeyList m_watercut =
      new KeyList("WATERCUT", O4WConversionToken.FractionUnitToken);
    private readonly KeyList m_gasfraction =
      new KeyList("GASFRACTION", O4WConversionToken.FractionUnitToken);
    private readonly KeyList m_totalWaterFraction =
      new KeyList("TOTALWATERFRACTION", O4WConversionToken.FractionUnitToken);
    private readonly KeyList m_gasInj =
      new KeyList("GASINJ", O4WConversionToken.InjectivityUnitToken);
    private readonly KeyList m_oilInj =
      new KeyList("OILINJ", O4WConversionToken.InjectivityUnitToken);
    private readonly KeyList m_waterInj =
      new KeyList("WATINJ", O4WConversionToken.InjectivityUnitToken);

    internal ReservoirContact(IPointOfInterest poi, string label)
      : base(poi, Ident.RESERVOIRCONTACT, label)
    {
      Label = label;
      // For label Zone1 this gives Zone1_Ipr, Zone1_BottomPos and Zone1_TopPos.
      m_ipr = Label + "_Ipr";
      m_bottomPos = Label + "_BottomPos";
      m_topPos = Label + "_TopPos";
      // The cast throws for any poi that is not a ReservoirInflow.
      Dml.ReservoirInflow model = (Dml.ReservoirInflow)poi;
      model.UpdateUsedModelProperties(m_usedProps);
      m_useIsothermal = model.ProductionUseIsothermal;
      m_useInterpolation = model.InflowZone.UseInterpolation;
      m_interpolation = model.InflowZone.Interpolation;
      m_piCoeffType = model.InflowZone.PICoeffType;
      m_usePhaseWiseInjectivity = model.UsePhaseWiseInjectivity;
      // A plain contact has one position, such as Zone1_Pos for both top and bottom, and never
      // interpolates. m_useCoeffType keeps its false default.
      if (!model.IsInflowZone)
      {
        m_bottomPos = m_topPos = Label + "_Pos";
        m_useInterpolation = false;
      }
      else
      {
        m_useCoeffType = true;
      }
      m_keys.Add(m_time);
      m_keys.Add(m_pressure);
      m_keys.Add(m_temperature);
      m_keys.Add(m_topPressure);
      m_keys.Add(m_topTemperature);
      m_keys.Add(m_bottomPressure);
      m_keys.Add(m_bottomTemperature);
      m_keys.Add(m_cgr);
      m_keys.Add(m_gorst);
      m_keys.Add(m_wgr);
      m_keys.Add(m_watercut);
      m_keys.Add(m_gasfraction);
      m_keys.Add(m_totalWaterFraction);
      m_keys.Add(m_gasInj);
      m_keys.Add(m_oilInj);
      m_keys.Add(m_waterInj);
      // Every series gets a value from every section, so lengths match TIME. Top pressure and
      // temperature copy the primary values also used for PRESSURE and TEMPERATURE, while bottom
      // pressure takes the secondary one.
      foreach (Dml.TimeSection section in model.ReservoirInflowTimeSeries)
      {
        m_time.Add(section.Time);
        m_pressure.Add(section.Reservoir.Pressure);
        m_temperature.Add(section.Reservoir.Temperature);
        m_topPressure.Add(section.Reservoir.Pressure);
        m_topTemperature.Add(section.Reservoir.Temperature);
        m_bottomPressure.Add(section.Reservoir.PressureSecondary);

        // When interpolating from the bottom of the zone, the bottom temperature copies the
        // primary temperature; otherwise it takes the secondary. m_useInterpolation has already
        // been forced off for plain contacts at this point.
        if (m_useInterpolation &&
            m_interpolation == InflowZoneInterpolation.BottomOfZone)
        {
          m_bottomTemperature.Add(section.Reservoir.Temperature);
        }
        else
        {
          m_bottomTemperature.Add(section.Reservoir.TemperatureSecondary);
        }
        m_cgr.Add(section.Reservoir.Gas.CondensateGasRatio);
        m_gorst.Add(section.Reservoir.Oil.Gor);
        m_wgr.Add(section.Reservoir.Water.WaterGasRatio);
        m_watercut.Add(section.Reservoir.Water.WaterCut);
        m_gasfraction.Add(section.Reservoir.Gas.MassFraction);
        m_totalWaterFraction.Add(section.Reservoir.Water.MassFraction);
        m_gasInj.Add(section.Reservoir.GasInjectivity);
        m_oilInj.Add(section.Reservoir.OilInjectivity);
        m_waterInj.Add(section.Reservoir.WaterInjectivity);

        // With UseWaterCut set and water cuts of 0 then 0.2, the second section sets three-phase.
        // Zero or negative values never do.
        if ((m_usedProps.UseTotalWaterFraction &&
                  section.Reservoir.Water.MassFraction > 0.0)
            || (m_usedProps.UseWaterCut &&
                section.Reservoir.Water.WaterCut > 0))
        {
          m_useThreePhase = true;
        }
      }
    }

    /// <summary>
    /// Overrides the base default of false with the value found in the constructor.
    /// </summary>
    public override bool UseThreePhase()
    {
      return m_useThreePhase;
    }

    internal string TopPos
    {
      get
      {
        return m_topPos;
      }
    }
    internal string BottomPos
    {
      get
      {
        return m_bottomPos;
      }
    }
    /// <summary>
    /// Name written as PRODIPR, and also as INJIPR when injectivity is not phase-wise.
    /// </summary>
    internal string Ipr
    {
      get
      {
        return m_ipr;
      }
    }

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag tag,
                              bool useGuid,
                              Commands cmds)
    {
      string blockTag = cmds.AddKeyord(Ident.RESERVOIRCONTACT, useGuid, tag.ParentTag);
      cmds.SetKey(blockTag, Ident.LABEL, Label);
      cmds.SetKey(blockTag, Ident.PRODIPR, m_ipr);
      cmds.SetKey(blockTag, Ident.BOTTOMPOSITION, m_bottomPos);
      cmds.SetKey(blockTag, Ident.TOPPOSITION, m_topPos);
      cmds.SetKey(blockTag, Ident.ISOTHERMAL, m_useIsothermal ? "YES" : "NO");

      // Clear flags live on the KeyList objects and persist between calls, so every build first
      // resets them all before choosing which to keep.
      foreach (var key in m_keys)
      {
        key.Clear = true;
      }
      // TIME is always kept.
      m_time.Clear = false;

      // Top of zone keeps top pressure and temperature, and bottom of zone keeps the bottom pair,
      // both writing AUTOMATIC. Any other mode writes VERTICAL and keeps both pairs. Without
      // interpolation, OFF keeps the single PRESSURE and TEMPERATURE.
      if (m_useInterpolation)
      {
        switch (m_interpolation)
        {
          case InflowZoneInterpolation.TopOfZone:
            cmds.SetKey(blockTag, Ident.INTERPOLATION, "AUTOMATIC");
            m_topPressure.Clear = m_topTemperature.Clear = false;
            break;
          case InflowZoneInterpolation.BottomOfZone:
            cmds.SetKey(blockTag, Ident.INTERPOLATION, "AUTOMATIC");
            m_bottomPressure.Clear = m_bottomTemperature.Clear = false;
            break;
          default:
            cmds.SetKey(blockTag, Ident.INTERPOLATION, "VERTICAL");
            m_topPressure.Clear = m_topTemperature.Clear = m_bottomPressure.Clear =
              m_bottomTemperature.Clear = false;
            break;
        }
      }
      else
      {
        cmds.SetKey(blockTag, Ident.INTERPOLATION, "OFF");
        m_pressure.Clear = m_temperature.Clear = false;
      }

      // Inflow zones write PERMETER or TOTAL, and any coefficient type other than PerMeter counts
      // as TOTAL. Other contacts clear the key.
      if (m_useCoeffType)
      {
        cmds.SetKey(blockTag, Ident.COEFTYPE, m_piCoeffType == PICoeffTypeDef.PerMeter ? "PERMETER" : "TOTAL");
      }
      else
      {
        cmds.ClearKey(blockTag, Ident.COEFTYPE);
      }

      // Fluid-ratio series are kept exactly when the model marked them used.
      if (m_usedProps.UseCondensateGasRatio)
      {
        m_cgr.Clear = false;
      }
      if (m_usedProps.UseGor)
      {
        m_gorst.Clear = false;
      }
      if (m_usedProps.UseWaterGasRatio)
      {
        m_wgr.Clear = false;
      }
      if (m_usedProps.UseWaterCut)
      {
        m_watercut.Clear = false;
      }
      if (m_usedProps.UseGasMassFraction)
      {
        m_gasfraction.Clear = false;
      }
      if (m_usedProps.UseTotalWaterFraction)
      {
        m_totalWaterFraction.Clear = false;
      }
      // Phase-wise injectivity keeps each used injectivity series. Otherwise all three stay
      // cleared and INJIPR points at the same IPR name as production.
      if (m_usePhaseWiseInjectivity)
      {
        if (m_usedProps.UseGasInjectivity)
        {
          m_gasInj.Clear = false;
        }
        if (m_usedProps.UseOilInjectivity)
        {
          m_oilInj.Clear = false;
        }
        if (m_usedProps.UseWaterInjectivity)
        {
          m_waterInj.Clear = false;
        }
      }
      else
      {
        cmds.SetKey(blockTag, Ident.INJIPR, m_ipr);
      }

      //build time series
      Tag t = new Tag()
      {
        ParentTag = blockTag,
        TagDictionary = tag.TagDictionary
      };

      // Cleared series are handed to BuildCommands before kept ones, each pass in m_keys order, so
      // TIME is written in the second pass.
      foreach (var key in m_keys)
      {
        if (key.Clear)
        {
          key.BuildCommands(unitHandler, t, useGuid, cmds);
        }
      }
      foreach (var key in m_keys)
      {
        if (!key.Clear)
        {
          key.BuildCommands(unitHandler, t, useGuid, cmds);
        }
      }
      // Trend data gets the caller's tag, not the block tag.
      if (TrendDataObj != null)
      {
        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
      }
    }
  }

  /// <summary>
  /// Writes a DRILLINGFLUID block with label, type and fluid table, always with a GUID under the
  /// flowpath instance, ignoring useGuid and tag.
  /// </summary>
  internal class DrillingFluidKeyword : ICommandBuilder
  {
    private readonly string m_fluidTable;
    private readonly string m_label;
    private readonly string m_type;

    public DrillingFluidKeyword(string label, string type, string fluidTable)
    {
      m_type = type;
      m_label = label;
      m_fluidTable = fluidTable;
    }

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      string blockTag = cmds.AddKeyord(Ident.DRILLINGFLUID, true, StaticInstanceId_e.Flowpath);
      cmds.SetKey(blockTag, Ident.LABEL, m_label);
      cmds.SetKey(blockTag, Ident.TYPE, m_type);
      cmds.SetKey(blockTag, Ident.FLUIDTABLE, m_fluidTable);
    }
  }
}
