/*
 * Turns a source inflow's time series into a SOURCE keyword. The constructor appends each time
 * point's values to fifteen parallel KeyList columns and records whether any point carries water.
 * BuildCommands first chooses which columns to keep, based on input options, phase, inhibitor use
 * and drilling fluid. It then runs two passes: one over entries with Clear still set, together
 * with ClearKey for PHASE and DRILLINGFLUID, and one over kept entries, together with SetKey for
 * those two keys. Per-call state lives only in the Clear flags, which are reset at the start of
 * each call.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using Dml;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class SourceKeyword : PointEquipmentKeywordBase, ICommandBuilder
    {
        private readonly SourceInflowInputOptionTypeDef m_flowrateInputOption;

        private readonly SourceInflowInputOptionTypeDef m_fractionOption;

        private readonly String m_mud;

        private readonly PhaseTypeDef m_phase;

        private readonly bool m_useDrillingFluid;

        private readonly bool m_useInhibitor;

        private readonly KeyList m_cgr = new KeyList(Constant.OlgaInstance.CGR,
            O4WConversionToken.CondensateGasRatioUnitToken);

        private readonly KeyList m_gasfraction = new KeyList(Constant.OlgaInstance.GASFRACTION,
            O4WConversionToken.FractionUnitToken);

        private readonly KeyList m_glr = new KeyList(Constant.OlgaInstance.GLR,
            O4WConversionToken.GasOilRatioUnitToken);

        private readonly KeyList m_gor = new KeyList(Constant.OlgaInstance.GOR, O4WConversionToken.GorstUnitToken);

        private readonly KeyList m_inhibitorfraction = new KeyList(Constant.OlgaInstance.INHIBFRACTION,
            O4WConversionToken.FractionUnitToken);

        /// <summary>
        /// Its order, fixed in the constructor, is the order in which columns are emitted in both
        /// passes.
        /// </summary>
        private readonly List<KeyList> m_keys = new List<KeyList>();

        private readonly KeyList m_massflow = new KeyList(Constant.OlgaInstance.MASSFLOW,
            O4WConversionToken.MassFlowUnitToken);

        private readonly KeyList m_pressure = new KeyList(Constant.OlgaInstance.PRESSURE,
            O4WConversionToken.PressureUnitToken);

        private readonly KeyList m_temperature = new KeyList(Constant.OlgaInstance.TEMPERATURE,
            O4WConversionToken.TemperatureUnitToken);

        private readonly KeyList m_time = new KeyList(Constant.OlgaInstance.TIME, O4WConversionToken.TimeUnitToken);

        private readonly KeyList m_totalinhibitorfraction = new KeyList(Constant.OlgaInstance.TOTALINHIBFRACTION,
            O4WConversionToken.FractionUnitToken);

        private readonly KeyList m_totalwaterfraction = new KeyList(Constant.OlgaInstance.TOTALWATERFRACTION,
            O4WConversionToken.FractionUnitToken);

        private readonly KeyList m_volumeRate = new KeyList(Constant.OlgaInstance.STDFLOWRATE,
            O4WConversionToken.VolumeRateUnitToken);

        private readonly KeyList m_watercut = new KeyList(Constant.OlgaInstance.WATERCUT,
            O4WConversionToken.FractionUnitToken);

        private readonly KeyList m_waterfraction = new KeyList(Constant.OlgaInstance.WATERFRACTION,
            O4WConversionToken.FractionUnitToken);

        private readonly KeyList m_wgr = new KeyList(Constant.OlgaInstance.WGR,
            O4WConversionToken.CondensateGasRatioUnitToken);

        private readonly bool m_useThreePhase;

        internal SourceKeyword(SourceInflow sourceInflow, string label, string pipe, int section, bool useInhibitor, bool useDrillingFluidCaseProperty, string wellTag) :
            base(sourceInflow, Constant.OlgaKeyword.Source, label, pipe, section)
        {
            // Drilling fluid is used only when both the case property and the inflow's own flag
            // are true.
            m_useDrillingFluid = useDrillingFluidCaseProperty && sourceInflow.UseDrillingFluid;
            m_flowrateInputOption = sourceInflow.FlowrateInputOption;
            m_fractionOption = sourceInflow.FlowrateFractionOption;
            m_useInhibitor = useInhibitor;
            m_phase = sourceInflow.Phase;
            var mud = DmlToOlgaConverter.RemovePvtFileName(sourceInflow.Mud);
            m_mud = LabelNames.DecoratedDrillingFluidLabel(mud, wellTag);

            m_keys.Add(m_time);
            m_keys.Add(m_pressure);
            m_keys.Add(m_temperature);
            m_keys.Add(m_volumeRate);
            m_keys.Add(m_gor);
            m_keys.Add(m_cgr);
            m_keys.Add(m_glr);
            m_keys.Add(m_wgr);
            m_keys.Add(m_watercut);
            m_keys.Add(m_massflow);
            m_keys.Add(m_gasfraction);
            m_keys.Add(m_waterfraction);
            m_keys.Add(m_totalwaterfraction);
            m_keys.Add(m_inhibitorfraction);
            m_keys.Add(m_totalinhibitorfraction);

            // Every time point appends one value to each column, so all fifteen lists have as many
            // entries as there are time points.
            foreach (var sourceInflowAtTimePoint in sourceInflow.SourceInflowTimeSeries)
            {
                m_time.Add(sourceInflowAtTimePoint.Time);
                m_pressure.Add(sourceInflowAtTimePoint.Source.Pressure);
                m_temperature.Add(sourceInflowAtTimePoint.Source.Temperature);
                m_volumeRate.Add(sourceInflowAtTimePoint.Source.VolumeRate);
                m_gor.Add(sourceInflowAtTimePoint.Source.Oil.Gor);
                m_cgr.Add(sourceInflowAtTimePoint.Source.Gas.CondensateGasRatio);
                m_glr.Add(sourceInflowAtTimePoint.Source.Water.VolumeFactor);
                m_wgr.Add(sourceInflowAtTimePoint.Source.Water.WaterGasRatio);
                m_watercut.Add(sourceInflowAtTimePoint.Source.Water.WaterCut);
                m_massflow.Add(sourceInflowAtTimePoint.Source.Massflow);
                m_gasfraction.Add(sourceInflowAtTimePoint.Source.GasFraction);
                m_waterfraction.Add(sourceInflowAtTimePoint.Source.WaterFraction);
                m_totalwaterfraction.Add(sourceInflowAtTimePoint.Source.TotalWaterFraction);
                m_inhibitorfraction.Add(sourceInflowAtTimePoint.Source.InhibitorFraction);
                m_totalinhibitorfraction.Add(sourceInflowAtTimePoint.Source.TotalInhibitorFraction);

                // Once set, the flag is never reset: one point with positive total water fraction
                // or water cut marks the whole source three-phase. An empty series leaves it
                // false.
                if (sourceInflowAtTimePoint.Source.TotalWaterFraction > 0 ||
                    sourceInflowAtTimePoint.Source.Water.WaterCut > 0)
                {
                    m_useThreePhase = true;
                }
            }
        }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            bool usePhase;
            bool useDrillingFluid;

            var source = cmds.AddKeyord(Constant.OlgaKeyword.Source, useGuid, tag.ParentTag);
            cmds.SetKey(source, Constant.OlgaInstance.LABEL, Label);
            cmds.SetKey(source, Constant.OlgaInstance.PIPE, Pipe);
            cmds.SetKey(source, Constant.OlgaInstance.SECTION, (double)Section);

            // Everything starts marked as cleared, so choices from an earlier call do not carry
            // over. Time, pressure and temperature are then always kept.
            foreach (var sourceKeyWord in m_keys)
            {
                sourceKeyWord.Clear = true;
            }

            usePhase = true;
            useDrillingFluid = true;
            m_time.Clear = false;
            m_pressure.Clear = false;
            m_temperature.Clear = false;
            var massFlowInputOption = m_flowrateInputOption == SourceInflowInputOptionTypeDef.SIFProporties;
            var fractionInputOption = m_fractionOption == SourceInflowInputOptionTypeDef.SIFProporties;
            // With inhibitor use, the fraction option keeps INHIBFRACTION and its absence keeps
            // TOTALINHIBFRACTION. Without inhibitor use, both stay cleared.
            m_inhibitorfraction.Clear = !fractionInputOption || !m_useInhibitor;
            m_totalinhibitorfraction.Clear = fractionInputOption || !m_useInhibitor;
            if (!m_useDrillingFluid)
            {
                // Mass-flow input keeps MASSFLOW and GASFRACTION, plus WATERFRACTION under the
                // fraction option or TOTALWATERFRACTION otherwise. E.g. mass-flow without the
                // fraction option, with inhibitor, keeps TIME, PRESSURE, TEMPERATURE, MASSFLOW,
                // GASFRACTION, TOTALWATERFRACTION and TOTALINHIBFRACTION.
                if (massFlowInputOption)
                {
                    m_massflow.Clear = false;
                    m_gasfraction.Clear = false;
                    m_waterfraction.Clear = !fractionInputOption;
                    m_totalwaterfraction.Clear = fractionInputOption;
                }
                else
                {
                    // Volume-rate input is the only path on which PHASE is set rather than
                    // cleared.
                    usePhase = false;
                    m_volumeRate.Clear = false;
                    // Gas keeps CGR and WGR, Liquid keeps GOR and WATERCUT, and Fluid or WetGas
                    // keep GLR and WATERCUT. Any other phase keeps only the volume rate beside
                    // time, pressure and temperature.
                    switch (m_phase)
                    {
                        case PhaseTypeDef.Gas:
                            m_cgr.Clear = false;
                            m_wgr.Clear = false;
                            break;
                        case PhaseTypeDef.Liquid:
                            m_gor.Clear = false;
                            m_watercut.Clear = false;
                            break;
                        case PhaseTypeDef.Fluid:
                        case PhaseTypeDef.WetGas:
                            m_glr.Clear = false;
                            m_watercut.Clear = false;
                            break;
                    }
                }
            }
            else
            {
                // With drilling fluid, only MASSFLOW is kept beside time, pressure, temperature
                // and the inhibitor columns. DRILLINGFLUID is set to the decorated mud label and
                // PHASE is cleared.
                useDrillingFluid = false;
                m_massflow.Clear = false;
            }

            // Column keys are built under a child tag parented to this SOURCE instance, which
            // shares the caller's tag dictionary.
            var keywordTag = new Tag { ParentTag = source, TagDictionary = tag.TagDictionary };
            foreach (var sourceKeyWord in m_keys)
            {
                if (!sourceKeyWord.Clear)
                    continue;

                sourceKeyWord.BuildCommands(unitHandler, keywordTag, useGuid, cmds);
            }

            if (usePhase)
                cmds.ClearKey(source, Constant.OlgaInstance.PHASE);

            if (useDrillingFluid)
                cmds.ClearKey(source, Constant.OlgaInstance.DRILLINGFLUID);

            foreach (var sourceKeyWord in m_keys)
            {
                if (sourceKeyWord.Clear)
                    continue;

                sourceKeyWord.BuildCommands(unitHandler, keywordTag, useGuid, cmds);
            }

            // The phase is written as its enum name upper-cased, e.g. WetGas becomes "WETGAS".
            if (!usePhase)
                cmds.SetKey(source, Constant.OlgaInstance.PHASE, m_phase.ToString().ToUpper());

            if (!useDrillingFluid)
                cmds.SetKey(source, Constant.OlgaInstance.DRILLINGFLUID, m_mud);

            // Trend data uses the caller's tag, not the SOURCE child tag.
            if (TrendDataObj != null)
                TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
        }

        #endregion

        public override bool UseDrillingFluid()
        {
            return m_useDrillingFluid;
        }

        public override bool UseThreePhase()
        {
            return m_useThreePhase;
        }
    }
}
