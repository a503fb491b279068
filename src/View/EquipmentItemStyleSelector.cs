/*
 * Chooses an item container style from the runtime type of an equipment item, returning one of
 * twelve public Style properties. The checks run in a fixed order and the first matching type
 * wins; order matters only if one of these types derives from another. Any other item, or a listed
 * type whose property was never set, yields null.
 */
namespace O4W.View
{
	using System.Windows;
	using System.Windows.Controls;

	using O4W.DataViewLayer;

	public class EquipmentItemStyleSelector : StyleSelector
	{
		public Style PackerItemStyle { get; set; }

		public Style CasingChokeItemStyle { get; set; }

		public Style ValveItemStyle { get; set; }

		public Style ObservationItemStyle { get; set; }

		public Style SourceInflowItemStyle { get; set; }

		public Style LeakItemStyle { get; set; }

		public Style GasLiftValveItemStyle { get; set; }

		public Style PlugItemStyle { get; set; }

		public Style InflowControlValveItemStyle { get; set; }

		public Style ConnectionPointItemStyle { get; set; }

		public Style ElectricSubmersiblePumpItemStyle { get; set; }
		public Style CheckValveItemStyle { get; set; }

		/// <summary>
		/// Uses is-type tests, so a subclass of any listed type also receives that type's style.
		/// </summary>
		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (item is PackerDataViewItem)
			{
				return this.PackerItemStyle;
			}

			if (item is CasingChokeDataViewItem)
			{
				return this.CasingChokeItemStyle;
			}

			if (item is ValveDataViewItem)
			{
				return this.ValveItemStyle;
			}

			if (item is ObservationDataViewItem)
			{
				return this.ObservationItemStyle;
			}

			if (item is SourceInflowDataViewItem)
			{
				return this.SourceInflowItemStyle;
			}

			if (item is LeakDataViewItem)
			{
				return this.LeakItemStyle;
			}

			if (item is GasLiftValveDataViewItem)
			{
				return this.GasLiftValveItemStyle;
			}

			if (item is PlugDataViewItem)
			{
				return this.PlugItemStyle;
			}

			if (item is InflowControlValveDataViewItem)
			{
				return this.InflowControlValveItemStyle;
			}
			
			if (item is ConnectionPointDataViewItem)
			{
				return this.ConnectionPointItemStyle;
			}
			
			if (item is ElectricSubmersiblePumpDataViewItem)
			{
				return this.ElectricSubmersiblePumpItemStyle;
			}
			
			if (item is CheckValveDataViewItem)
			{
				return this.CheckValveItemStyle;
			}

			// Null leaves unrecognised items with the container's default style.
			return null;
		}
	}
}
