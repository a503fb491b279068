/*
 * Holds the geometry of one pipe and writes it as a PIPE keyword, converting each length and
 * diameter to the client's selected units. It can be built from explicit end coordinates or from a
 * PipeInterval, where the end point is taken from the interval's top or bottom. Segmentation
 * starts empty: NSegments is 0 and LSegments holds no entries until a caller sets them. Length is
 * derived from LSegments on each read.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class Pipe : ICommandBuilder
    {
        /// <summary>
        /// Diameter and roughness are stored in internal units and converted only in BuildCommands.
        /// </summary>
        private readonly double m_diameter;

        private readonly double m_roughness;

        private readonly string m_wall;

        /// <summary>
        /// Set only by the interval constructor; null when the explicit-coordinate constructor is
        /// used.
        /// </summary>
        private readonly PipeInterval _pipeInterval;
        private readonly double m_xEnd;
        private readonly double m_yEnd;
        private readonly double m_zEnd;

        /// <summary>
        /// End coordinates and depths are stored exactly as passed, with no link to any interval.
        /// </summary>
        public Pipe(String label, double diameter, double roughness, string wall, double xEnd, double yEnd, double zEnd, double topDepth, double bottomDepth)
        {
            Label = label;
            m_diameter = diameter;
            m_roughness = roughness;
            m_wall = wall;
            m_xEnd = xEnd;
            m_yEnd = yEnd;
            m_zEnd = zEnd;
            TopDepth = topDepth;
            BottomDepth = bottomDepth;
            NSegments = 0;
            LSegments = new List<double>();
        }

        /// <summary>
        /// With isReversed the end is the interval's top (XBottom - DeltaX, YBottom - DeltaY),
        /// otherwise its bottom. ZEnd is fixed at 0 on this path.
        /// </summary>
        public Pipe(String label, double diameter, double roughness, string wall, PipeInterval pipeInterval, bool isReversed)
        {
            Label = label;
            m_diameter = diameter;
            m_roughness = roughness;
            m_wall = wall;
            _pipeInterval = pipeInterval;
            m_xEnd = isReversed ? pipeInterval.XTop : pipeInterval.XBottom;
            m_yEnd = isReversed ? pipeInterval.YTop : pipeInterval.YBottom;
            m_zEnd = 0;
            TopDepth = pipeInterval.Top;
            BottomDepth = pipeInterval.Bottom;
            // Until segments are assigned, Length reads 0 and the PIPE keyword gets an empty
            // LSEGMENT list.
            NSegments = 0;
            LSegments = new List<double>();
        }

        public PipeInterval PipeInterval
        {
            get { return _pipeInterval; }
        }

        public double TopDepth { get; private set; }

        public double BottomDepth { get; private set; }

        public double Diameter
        {
            get { return m_diameter; }
        }

        public List<double> LSegments { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Sum of LSegments, independent of NSegments; e.g. segments [10, 20, 5] give 35, and an
        /// empty list gives 0.
        /// </summary>
        public double Length
        {
            get
            {
                double length = 0;

                foreach (double l in LSegments)
                {
                    length += l;
                }

                return length;
            }
        }

        public int NSegments { get; set; }

        public double Roughness
        {
            get { return m_roughness; }
        }

        public string Wall
        {
            get { return m_wall; }
        }

        public double XEnd
        {
            get { return m_xEnd; }
        }

        public double YEnd
        {
            get { return m_yEnd; }
        }

        public double ZEnd
        {
            get { return m_zEnd; }
        }

        #region ICommandBuilder Members

        /// <summary>
        /// Adds the PIPE keyword under the tag's parent. All segment lengths are converted as one
        /// list with the length token.
        /// </summary>
        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            String key;

            key = cmds.AddKeyord(Constant.OlgaKeyword.Pipe, useGuid, tag.ParentTag);
            cmds.SetKey(key, Constant.OlgaInstance.LABEL, Label);
            cmds.SetKey(key, Constant.OlgaInstance.DIAMETER,
                unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, Diameter),
                unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.LSEGMENT,
                unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, LSegments),
                unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.NSEGMENT, NSegments);
            // Roughness is converted with the diameter token, so it is written in the same unit as
            // the diameter.
            cmds.SetKey(key, Constant.OlgaInstance.ROUGHNESS,
                unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, Roughness),
                unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.WALL, Wall);
            cmds.SetKey(key, Constant.OlgaInstance.XEND,
                unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, XEnd),
                unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.YEND,
                unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, YEnd),
                unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.ZEND,
                unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, ZEnd),
                unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken));
        }

        #endregion
    }
}
