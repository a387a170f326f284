/*
 * Chooses between a status template and an info template for a diagnosis property, keyed on its
 * DiagnosisTypeInfo.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui
{
	public class DiagnosisDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate StatusTemplate { get; set; }
		public DataTemplate InfoTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var dataItem = (CoreDataProperty)item;
			// A null item gets InfoTemplate; a non-null item must carry a DataItem, which the next
			// line reads.
			if (dataItem == null)
			{
				return InfoTemplate;
			}

			var diagnosisTypeInfo = dataItem.DataItem.DiagnosisTypeInfo;

			switch (diagnosisTypeInfo)
			{
				case DiagnosisTypeInfo.DiagnosisStatus:
					return StatusTemplate;
				case DiagnosisTypeInfo.DiagnosisText:
					return InfoTemplate;
				// Only DiagnosisStatus maps to StatusTemplate, and text or any other value shows
				// as info.
				default:
					return InfoTemplate;
			}
		}
	}
}
