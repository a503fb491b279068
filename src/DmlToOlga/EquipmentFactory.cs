/*
 * Turns DML points of interest into keyword command builders for one flowpath, carrying the
 * flowpath's inhibitor and drilling-fluid settings and its well tag. CreateEquipment tests the
 * object against each supported equipment type in a fixed order and returns the keyword for the
 * first match. Reservoir contacts and observations have their own methods. Unmatched objects yield
 * null, so callers must check the result.
 */
using Dml;
using SPTToolBox;

namespace O4W.DmlToOlga
{
  internal class EquipmentFactory
  {
    internal EquipmentFactory(string flowpathlabel, bool useInhibitor, bool useDrillingFluidCaseProperty, string wellTag)
    {
      FlowPathLabel = flowpathlabel;
      UseInhibitor = useInhibitor;
      UseDrillingFluidCaseProperty = useDrillingFluidCaseProperty;
      WellTag = wellTag;
    }

    internal string FlowPathLabel { get; private set; }
    internal bool UseInhibitor { get; private set; }
    internal bool UseDrillingFluidCaseProperty { get; private set; }
    private string WellTag { get; set; }

    internal ICommandBuilder CreateObservation(Observation observation, string positionLabel)
    {
      return new TrendDataKeyword(observation, positionLabel);
    }

    /// <summary>
    /// Returns the concrete ReservoirContact rather than ICommandBuilder, so callers can read its
    /// TopPos, BottomPos and Ipr names.
    /// </summary>
    internal ReservoirContact CreateReservoirContact(ReservoirInflow inflowZone, string equipmentLabel)
    {
      return new ReservoirContact(inflowZone, equipmentLabel);
    }

    /// <summary>
    /// A null poi fails every as-cast and falls through to null. If a type derives from more than
    /// one listed class, the earlier check wins.
    /// </summary>
    internal ICommandBuilder CreateEquipment(IPointOfInterest poi, string equipmentLabel, string pipe, int section)
    {
      SourceInflow source = poi as SourceInflow;
      if (source != null)
      {
        // Only sources receive the inhibitor and drilling-fluid flags and the well tag; other
        // equipment takes just the label, pipe and section.
        return new SourceKeyword(source, equipmentLabel, pipe, section, UseInhibitor, UseDrillingFluidCaseProperty, WellTag);
      }

      Valve valve = poi as Valve;
      if (valve != null)
      {
        return new ValveKeyword(valve, equipmentLabel, pipe, section);
      }

      Packer packer = poi as Packer;
      if (packer != null)
      {
        return new PackerKeyword(packer, equipmentLabel, pipe, section);
      }

      Leak leak = poi as Leak;
      if (leak != null)
      {
        return new LeakKeyword(leak, equipmentLabel, pipe, section);
      }

      GasLiftValve gasLiftValve = poi as GasLiftValve;
      if (gasLiftValve != null)
      {
        return new GasLiftValveKeyword(gasLiftValve, equipmentLabel, pipe, section);
      }

      InflowControlValve inflowControlValve = poi as InflowControlValve;
      if (inflowControlValve != null)
      {
        return new InflowControlValveKeyword(inflowControlValve, equipmentLabel, pipe, section);
      }

      Plug plug = poi as Plug;
      if (plug != null)
      {
        return new PlugKeyword(plug, equipmentLabel, pipe, section);
      }

      Casingchoke casingchoke = poi as Casingchoke;
      if (casingchoke != null)
      {
        return new CasingchokeKeyword(casingchoke, equipmentLabel, pipe, section);
      }

      CheckValve checkValve = poi as CheckValve;
      if (checkValve != null)
      {
        return new CheckValveKeyword(checkValve, equipmentLabel, pipe, section);
      }

      ElectricSubmersiblePump electricSubmersiblePump = poi as ElectricSubmersiblePump;
      if (electricSubmersiblePump != null)
      {
        return new ElectricSubmersiblePumpKeyword(electricSubmersiblePump, equipmentLabel, pipe, section);
      }

      // Types not listed above, such as reservoir inflows, produce no equipment keyword here.
      return null;
    }
  }
}
