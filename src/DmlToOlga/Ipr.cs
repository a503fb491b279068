/*
 * Converts a reservoir inflow into an inflow-performance keyword block named after its model type.
 * The constructor copies scalar IPR geometry, lets the model set which properties apply through
 * UpdateUsedModelProperties, and fills one KeyList per series key from each time section.
 * BuildCommands then writes the label, a model-specific option, the applicable scalar keys in
 * client units, TIME, and each applicable series nested under the new block. The used-properties
 * flags decide which keys appear; the horizontal switch only picks between variants of the
 * reservoir extension and wellbore size keys.
 */
using System;
using Dml;
using Dml.Extensions;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class Ipr : IAdvancedSimOptions, ICommandBuilder
  {
    /// <summary>
    /// Model type, input option and phase are read again in BuildCommands to name the block and
    /// pick the option keys.
    /// </summary>
    private readonly Dml.ReservoirInflowModelTypeDef m_model;
    private readonly Dml.ReservoirInflowInputOptionTypeDef m_modelOption;
    private readonly Dml.PhaseTypeDef m_phase;
    /// <summary>
    /// Selects the horizontal REXT and RWELL series over RESEXT and HOLES.
    /// </summary>
    private readonly bool m_isHorizontalIpr;
    private readonly string m_label;
    /// <summary>
    /// Scalar IPR values are held as read and converted to client units only when written.
    /// </summary>
    private readonly double m_iprReservoirThickness;
    private readonly double m_iprDrainageWidthPerpendicular;
    private readonly double m_iprDrainageWidthParallel;
    private readonly double m_iprEccentricity;
    private readonly double m_iprPerforationInterval;
    private readonly double m_iprOilFormationVolumeFactor;
    private readonly double m_iprGasCompressibilityFactor;
    /// <summary>
    /// Filled by the model in the constructor; every Use flag read in BuildCommands comes from
    /// here.
    /// </summary>
    private readonly ReservoirInflowUsedProperties m_usedProps = new ReservoirInflowUsedProperties();

    /// <summary>
    /// Each KeyList pairs an OLGA key name with a unit token. The A, B, C, EXPONENTN and SKINS
    /// lists get an empty token.
    /// </summary>
    private readonly KeyList m_time =
      new KeyList("TIME", O4WConversionToken.TimeUnitToken);
    private readonly KeyList m_a =
      new KeyList("A", string.Empty);
    private readonly KeyList m_backpressureExp =
      new KeyList("EXPONENTN", string.Empty);
    private readonly KeyList m_b =
      new KeyList("B", string.Empty);
    private readonly KeyList m_bubblePointPressure =
      new KeyList("BPPRESSURE",
                  O4WConversionToken.PressureUnitToken);
    private readonly KeyList m_c =
          new KeyList("C", string.Empty);
    private readonly KeyList m_effNetPay =
      new KeyList("HPAY", O4WConversionToken.LengthUnitToken);
    private readonly KeyList m_effPermeability =
      new KeyList("KPERM",
                  O4WConversionToken.EffPermeabilityUnitToken);
    private readonly KeyList m_maxFlow =
      new KeyList("QMAX", O4WConversionToken.VolumeRateUnitToken);
    private readonly KeyList m_mechSkin =
      new KeyList("SKINS", string.Empty);
    /// <summary>
    /// PI takes each section's FlowValue and is converted with the production-index token.
    /// </summary>
    private readonly KeyList m_productionIndex =
      new KeyList("PI",
                  O4WConversionToken.ProductionIndexUnitToken);
    private readonly KeyList m_resExtension =
      new KeyList("RESEXT",
                  O4WConversionToken.LengthUnitToken);
    private readonly KeyList m_turbulenceSkin =
      new KeyList("SKIND",
                  O4WConversionToken.TurbulenceSkinUnitToken);
    /// <summary>
    /// HOLES holds a diameter, filled with twice the section's wellbore radius.
    /// </summary>
    private readonly KeyList m_wellboreDiameter =
      new KeyList("HOLES", O4WConversionToken.DiameterUnitToken);
    private readonly KeyList m_iprPermHorPerp =
      new KeyList("KHPER", O4WConversionToken.EffPermeabilityUnitToken);
    private readonly KeyList m_iprPermHorPar =
      new KeyList("KHPAR", O4WConversionToken.EffPermeabilityUnitToken);
    private readonly KeyList m_iprPermVer =
      new KeyList("KV", O4WConversionToken.EffPermeabilityUnitToken);
    private readonly KeyList m_iprPermDamagedZone =
      new KeyList("KA", O4WConversionToken.EffPermeabilityUnitToken);
    /// <summary>
    /// Horizontal counterparts are fed from the same section values as RESEXT and the radius; RWELL
    /// takes the radius undoubled.
    /// </summary>
    private readonly KeyList m_horIprResExtension =
         new KeyList("REXT", O4WConversionToken.LengthUnitToken);
    private readonly KeyList m_horIprSandfaceRadius =
          new KeyList("RWELL", O4WConversionToken.LengthUnitToken);

    /// <summary>
    /// The poi must be a ReservoirInflow. Any other type throws InvalidCastException at the cast,
    /// and null passes the cast but throws at the next call.
    /// </summary>
    internal Ipr(IPointOfInterest poi, string label)
    {
      m_label = label;
      Dml.ReservoirInflow model = (Dml.ReservoirInflow)poi;
      model.UpdateUsedModelProperties(m_usedProps);
      m_model = model.ProductionModel;
      m_modelOption = model.ProductionInputOption;
      m_phase = model.Phase;
      m_isHorizontalIpr = model.IsHorizontalIpr;
      // These scalars come from IprProperties once, not per time section.
      m_iprReservoirThickness = model.IprProperties.ReservoirThickness;
      m_iprDrainageWidthPerpendicular = model.IprProperties.DrainageWidthPerpendicular;
      m_iprDrainageWidthParallel = model.IprProperties.DrainageWidthParallel;
      m_iprEccentricity = model.IprProperties.Eccentricity;
      m_iprPerforationInterval = model.IprProperties.PerforationInterval;
      m_iprOilFormationVolumeFactor = model.IprProperties.OilFormationVolumeFactor;
      m_iprGasCompressibilityFactor = model.IprProperties.GasCompressibilityFactor;
      // Every series gets a value from every section whatever the flags say, so all lists match
      // TIME in length. The flags only decide what is written.
      foreach (Dml.TimeSection section in model.ReservoirInflowTimeSeries)
      {
        m_time.Add(section.Time);
        // The A, B and C lists take only the Productivity part of each coefficient.
        m_productionIndex.Add(section.Reservoir.FlowValue);
        m_a.Add(section.Reservoir.A.Productivity);
        m_b.Add(section.Reservoir.B.Productivity);
        m_c.Add(section.Reservoir.C.Productivity);
        m_turbulenceSkin.Add(section.Reservoir.TurbulenceSkin);
        m_effPermeability.Add(section.Reservoir.EffPermeability);
        m_effNetPay.Add(section.Reservoir.EffNetPay);
        // A radius of 0.1 is stored as a diameter of 0.2.
        m_wellboreDiameter.Add(2d * section.Reservoir.WellboreRadius);
        m_mechSkin.Add(section.Reservoir.MechSkin);
        m_resExtension.Add(section.Reservoir.ResExtension);
        m_backpressureExp.Add(section.Reservoir.BackpressureExp);
        m_bubblePointPressure.Add(section.Reservoir.BubblePointPressure);
        m_maxFlow.Add(section.Reservoir.MaxFlow);
        m_iprPermHorPerp.Add(
          section.Reservoir.HorIprPermeabilities.PermeabilityHorizontalPerpendicular);
        m_iprPermHorPar.Add(
          section.Reservoir.HorIprPermeabilities.PermeabilityHorizontalParallel);
        m_iprPermVer.Add(section.Reservoir.HorIprPermeabilities.PermeabilityVertical);
        m_iprPermDamagedZone.Add(
          section.Reservoir.HorIprPermeabilities.PermeabilityDamagedZone);
        m_horIprResExtension.Add(section.Reservoir.ResExtension);
        m_horIprSandfaceRadius.Add(section.Reservoir.WellboreRadius);
      }
    }

    /// <summary>
    /// Fixed to false for every IPR, whatever the model data.
    /// </summary>
    public bool UseThreePhase()
    {
      return false;
    }

    public bool UseDrillingFluid()
    {
      return false;
    }

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag tag,
                              bool useGuid,
                              Commands cmds)
    {
      // The block name is the enum member name upper-cased, so Pi gives PI. The block is attached
      // to the flowpath instance rather than to tag.ParentTag.
      string blockTag = cmds.AddKeyord(m_model.ToString().ToUpper(),
                                       useGuid,
                                       StaticInstanceId_e.Flowpath);
      // LABEL is always written, whatever the model.
      cmds.SetKey(blockTag, Ident.LABEL, m_label);

      // Only the listed models get an option key. A Volume input option maps to GAS or VOLUME, and
      // anything else maps to OIL, MASS or RESERVOIR depending on the model. InjectionDP always
      // writes VOLUME, and other models write no option.
      switch (m_model)
      {
        case ReservoirInflowModelTypeDef.BlackOil:
        case ReservoirInflowModelTypeDef.MultiComponent:
          cmds.SetKey(blockTag,
                      Ident.RESERVOIRTYPE,
                      m_modelOption == ReservoirInflowInputOptionTypeDef.Volume
                        ? "GAS"
                        : "OIL");
          break;
        case ReservoirInflowModelTypeDef.Pi:
          cmds.SetKey(blockTag,
                      Ident.MODELOPTION,
                      m_modelOption == ReservoirInflowInputOptionTypeDef.Volume
                        ? "VOLUME"
                        : "MASS");
          break;
        case ReservoirInflowModelTypeDef.Backpressure:
        case ReservoirInflowModelTypeDef.VogelHorizontal:
        case ReservoirInflowModelTypeDef.DegasHorizontal:
          cmds.SetKey(blockTag,
                      Ident.MODELOPTION,
                      m_modelOption == ReservoirInflowInputOptionTypeDef.Volume
                        ? "VOLUME"
                        : "RESERVOIR");
          break;
        case ReservoirInflowModelTypeDef.InjectionDP:
          cmds.SetKey(blockTag, Ident.MODELOPTION, "VOLUME");
          break;
      }

      // The phase is written as its upper-cased enum name.
      if (m_usedProps.UsePhase)
      {
        cmds.SetKey(blockTag, Ident.PHASE, m_phase.ToString().ToUpper());
      }

      // Each geometric value is converted to the client's length unit on its own, and the unit
      // label is taken from the same token.
      if (m_usedProps.UseIprReservoirThickness)
      {
        cmds.SetKey(blockTag,
                    Ident.THICK,
                    unitHandler.ConvertToClient(
                      O4WConversionToken.LengthUnitToken,
                      m_iprReservoirThickness),
                    unitHandler.GetSelectedUnit(
                      O4WConversionToken.LengthUnitToken));
      }

      if (m_usedProps.UseIprDrainageWidthPerpendicular)
      {
        cmds.SetKey(blockTag,
                    Ident.ADIM,
                    unitHandler.ConvertToClient(
                      O4WConversionToken.LengthUnitToken,
                      m_iprDrainageWidthPerpendicular),
                    unitHandler.GetSelectedUnit(
                      O4WConversionToken.LengthUnitToken));
      }

      if (m_usedProps.UseIprDrainageWidthParallel)
      {
        cmds.SetKey(blockTag,
                    Ident.BDIM,
                    unitHandler.ConvertToClient(
                      O4WConversionToken.LengthUnitToken,
                      m_iprDrainageWidthParallel),
                    unitHandler.GetSelectedUnit(
                      O4WConversionToken.LengthUnitToken));
      }

      // Eccentricity is converted as a length, like the drainage widths.
      if (m_usedProps.UseIprEccentricity)
      {
        cmds.SetKey(blockTag,
                    Ident.ECCENT,
                    unitHandler.ConvertToClient(
                      O4WConversionToken.LengthUnitToken,
                      m_iprEccentricity),
                    unitHandler.GetSelectedUnit(
                      O4WConversionToken.LengthUnitToken));
      }

      if (m_usedProps.UseIprPerforationInterval)
      {
        cmds.SetKey(blockTag,
                    Ident.HP,
                    unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken,
                                                m_iprPerforationInterval),
                    unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
      }

      // BOOIL and ZFACT are written as given, with an empty unit and no conversion.
      if (m_usedProps.UseIprOilFormationVolumeFactor)
      {
        cmds.SetKey(blockTag, Ident.BOOIL, m_iprOilFormationVolumeFactor, string.Empty);
      }

      if (m_usedProps.UseIprGasCompressibilityFactor)
      {
        cmds.SetKey(blockTag, Ident.ZFACT, m_iprGasCompressibilityFactor, string.Empty);
      }

      //build time series
      Tag t = new Tag()
      {
        ParentTag = blockTag,
        TagDictionary = tag.TagDictionary
      };

      // TIME is written first and unconditionally. It and every series use a tag whose parent is
      // this block and which shares the caller's tag dictionary.
      m_time.BuildCommands(unitHandler, t, useGuid, cmds);

      // Each series is written only when its used-properties flag is set, and the calls follow
      // this fixed order.
      if (m_usedProps.UseProductionIndex)
      {
        m_productionIndex.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseAproductivity)
      {
        m_a.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseBproductivity)
      {
        m_b.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseCproductivity)
      {
        m_c.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseTurbulenceSkin)
      {
        m_turbulenceSkin.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseEffPermeability)
      {
        m_effPermeability.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseEffNetPay)
      {
        m_effNetPay.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseMechSkin)
      {
        m_mechSkin.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseBackpressureExp)
      {
        m_backpressureExp.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseMaxFlow)
      {
        m_maxFlow.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseBubblePointPressure)
      {
        m_bubblePointPressure.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      // One flag governs both variants: horizontal IPRs write REXT and others write RESEXT, from
      // the same values.
      if (m_usedProps.UseResExtension)
      {
        if (m_isHorizontalIpr)
        {
          m_horIprResExtension.BuildCommands(unitHandler, t, useGuid, cmds);
        }
        else
        {
          m_resExtension.BuildCommands(unitHandler, t, useGuid, cmds);
        }
      }
      // Horizontal IPRs write the radius as RWELL; others write the doubled radius as HOLES.
      if (m_usedProps.UseWellboreRadius)
      {
        if (m_isHorizontalIpr)
        {
          m_horIprSandfaceRadius.BuildCommands(unitHandler, t, useGuid, cmds);
        }
        else
        {
          m_wellboreDiameter.BuildCommands(unitHandler, t, useGuid, cmds);
        }
      }
      // The four permeability series depend only on their flags, not on the horizontal switch.
      if (m_usedProps.UseIprPermHorPerp)
      {
        m_iprPermHorPerp.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseIprPermHorPar)
      {
        m_iprPermHorPar.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseIprPermVer)
      {
        m_iprPermVer.BuildCommands(unitHandler, t, useGuid, cmds);
      }
      if (m_usedProps.UseIprPermDamagedZone)
      {
        m_iprPermDamagedZone.BuildCommands(unitHandler, t, useGuid, cmds);
      }
    }
  }
}
