/*
 * Chooses the details DataTemplate for an equipment item by its runtime type. It covers the same
 * twelve item types in the same order as EquipmentItemStyleSelector. The first matching is-test
 * wins, so a subclass of a listed type gets that type's template.
 */
namespace O4W.View
{
	using System.Windows;
	using System.Windows.Controls;

	using O4W.DataViewLayer;

	public class EquipmentItemTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(
													object item,
													DependencyObject container)
		{
			if (item is PackerDataViewItem)
			{
				return this.PackerItemDetails;
			}

			if (item is CasingChokeDataViewItem)
			{
				return this.CasingChokeItemDetails;
			}

			if (item is ValveDataViewItem)
			{
				return this.ValveItemDetails;
			}

			if (item is ObservationDataViewItem)
			{
				return this.ObservationItemDetails;
			}

			if (item is SourceInflowDataViewItem)
			{
				return this.SourceInflowItemDetails;
			}

			if (item is LeakDataViewItem)
			{
				return this.LeakItemDetails;
			}

			if (item is GasLiftValveDataViewItem)
			{
				return this.GasLiftValveItemDetails;
			}

			if (item is PlugDataViewItem)
			{
				return this.PlugItemDetails;
			}

			if (item is InflowControlValveDataViewItem)
			{
				return this.InflowControlValveItemDetails;
			}
			
			if (item is ConnectionPointDataViewItem)
			{
				return this.ConnectionPointItemDetails;
			}
			
			if (item is ElectricSubmersiblePumpDataViewItem)
			{
				return this.ElectricSubmersiblePumpItemDetails;
			}
			
			if (item is CheckValveDataViewItem)
			{
				return this.CheckValveItemDetails;
			}

			// Returning null leaves WPF to its own template lookup for unlisted items, and an
			// unset property has the same effect.
			return null;
		}

		/// <summary>
		/// These are plain auto-properties with no change notification, so changing one later does
		/// not reselect templates for items already shown.
		/// </summary>
		public DataTemplate PackerItemDetails { get; set; }

		public DataTemplate CasingChokeItemDetails { get; set; }

		public DataTemplate ValveItemDetails { get; set; }

		public DataTemplate ObservationItemDetails { get; set; }

		public DataTemplate SourceInflowItemDetails { get; set; }

		public DataTemplate LeakItemDetails { get; set; }

		public DataTemplate GasLiftValveItemDetails { get; set; }

		public DataTemplate PlugItemDetails { get; set; }

		public DataTemplate InflowControlValveItemDetails { get; set; }

		public DataTemplate ConnectionPointItemDetails { get; set; }

		public DataTemplate ElectricSubmersiblePumpItemDetails { get; set; }

		public DataTemplate CheckValveItemDetails { get; set; }
	}
}
