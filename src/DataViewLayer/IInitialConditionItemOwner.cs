using System.Drawing;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// What a row of an initial condition grid needs from its view.
    /// </summary>
    internal interface IInitialConditionItemOwner
    {
        IUnitHandler UnitHandler { get; }

        /// <summary>TVD (m) at an MD (m) of the survey.</summary>
        double GetTvd(double md);

        Color GetDrillingFluidColor(string fluid);

        void OnItemChanged(InitialConditionDataViewItem item, string propertyName);
    }
}
