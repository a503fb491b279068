// Stand-in for the well data model library Dml (see README): change-notifying base, tolerant comparisons, message box interface, enums.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Dml
{
    /// <summary>Base of the data objects: raises PropertyChanged whenever a setter changes a value.</summary>
    public abstract partial class DmlObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Reports messages met while reading a project (implemented by the host's Common.ProxyMessageBox).</summary>
    public interface IMessageBox
    {
        void Show(string text, string caption);
    }

    /// <summary>Comparisons of doubles with an absolute tolerance.</summary>
    public static partial class Scientific
    {
        public const double Epsilon = 1e-9;

        public static bool IsEqual(double a, double b)
        {
            return Math.Abs(a - b) <= Epsilon;
        }

        public static bool IsLess(double a, double b)
        {
            return a < b - Epsilon;
        }

        public static bool IsLessEqual(double a, double b)
        {
            return a <= b + Epsilon;
        }

        public static bool IsGreater(double a, double b)
        {
            return a > b + Epsilon;
        }

        public static bool IsGreaterEqual(double a, double b)
        {
            return a >= b - Epsilon;
        }

        /// <summary>Linear interpolation (and extrapolation) of y at x through (x0, y0), (x1, y1).</summary>
        public static double Interpolate(double x, double x0, double x1, double y0, double y1)
        {
            if (IsEqual(x0, x1))
            {
                return y0;
            }
            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }
    }

    // Enum member names are the simulator's keyword text.

    public enum PhaseTypeDef
    {
        Gas,
        Liquid,
        Fluid,
        WetGas,
        VapourOil,
        VapourWater,
        LiquidOil,
        LiquidWater
    }

    public enum ReservoirInflowModelTypeDef
    {
        Pi,
        BlackOil,
        MultiComponent,
        Backpressure,
        VogelHorizontal,
        DegasHorizontal,
        InjectionDP
    }

    public enum ReservoirInflowInputOptionTypeDef
    {
        Volume,
        Mass,
        Reservoir
    }

    public enum InhibitorTypeDef
    {
        MEG,
        MEOH,
        ETOH
    }

    public enum SourceInflowInputOptionTypeDef
    {
        SIFProporties,
        SIFVolume
    }

    public enum PICoeffTypeDef
    {
        PerMeter,
        Total
    }

    public enum InflowZoneInterpolation
    {
        TopOfZone,
        BottomOfZone,
        Vertical
    }

    public enum BoundaryTypeDef
    {
        ConstantPressure,
        ConstantMassflow,
        Closed,
        Separator
    }

    public enum WellHeadTypeDef
    {
        Surface,
        Subsea,
        OnSeabed,
        AtAbsoluteDepth
    }

    /// <summary>EQUILIBRIUMMODEL value of valves, chokes and leaks.</summary>
    public enum CritFlowModelTypeDef
    {
        FROZEN,
        EQUILIBRIUM
    }

    /// <summary>Kind of a wellbore section.</summary>
    public enum WellboreSectionTypeDef
    {
        Casing,
        Liner,
        OpenHole,
        Debris
    }

    /// <summary>How the survey coordinates are computed.</summary>
    public enum SurveyCalculationMethod
    {
        MinimumCurvature,
        Tangential
    }
}
