/*
 * Declares the property set used by IntOfflineParameter: CreateProperties adds the value, default,
 * distinct-value, range and format properties, and the parameter's accessors address them by the
 * same PropertyIds.
 */
#region Namespace Imports

using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
   /// <summary>
   /// Template class to create offline parameters of type <see cref="IntOfflineParameter"/>.
   /// </summary>
   public class IntOfflineParameterTemplate : OfflineParameterTemplateBase<IntOfflineParameter>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="IntOfflineParameterTemplate"/> class.
      /// </summary>
      public IntOfflineParameterTemplate() : base(IntOfflineParameter.ParameterTypeId)
      {
      }

      protected override void CreateProperties()
      {
         base.CreateProperties();

         // The parameter's SetValue passes input through Convert.ToInt32, so a long 7 is stored as
         // int 7, and input that cannot be converted becomes an ArgumentException.
         AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType());
         AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType());

         AddProperty(PropertyIds.DistinctValues, null, StorageClass.Dynamic, new DistinctValuesType());

         // ValidateInternal checks the value against these bounds inclusively: with 1 and 5, 5 is
         // valid and 6 is not.
         AddProperty(PropertyIds.MaximumValue, null, StorageClass.Dynamic, new IntType());
         AddProperty(PropertyIds.MinimumValue, null, StorageClass.Dynamic, new IntType());

         // The full name picks StringType from Model.Types, which is not imported here.
         AddProperty(PropertyIds.DisplayFormat, null, StorageClass.Dynamic, new SydaRio.DtmManager.Parameter.Model.Types.StringType()); 
         AddProperty(PropertyIds.EditFormat, null, StorageClass.Dynamic, new SydaRio.DtmManager.Parameter.Model.Types.StringType()); 
      }
   }
}
