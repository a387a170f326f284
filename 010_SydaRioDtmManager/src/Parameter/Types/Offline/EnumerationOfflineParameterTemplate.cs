#region Namespace Imports

using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
   /// <summary>
   /// Template class to create offline parameters of type <see cref="EnumerationOfflineParameter"/>.
   /// </summary>
   public class EnumerationOfflineParameterTemplate : OfflineParameterTemplateBase<EnumerationOfflineParameter>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="EnumerationOfflineParameterTemplate"/> class.
      /// </summary>
      public EnumerationOfflineParameterTemplate() : base(EnumerationOfflineParameter.ParameterTypeId)
      {
      }

      /// <summary>
      /// Registers the stored properties for enumeration parameters. Value and default are
      /// integers. There are no limits or formats, only the entry list.
      /// </summary>
      protected override void CreateProperties()
      {
         base.CreateProperties();

         AddProperty(PropertyIds.Value, null, StorageClass.Dynamic, new IntType());
         AddProperty(PropertyIds.DefaultValue, null, StorageClass.Dynamic, new IntType());

         // The entries are stored as a list of their own and are not written in binary form by
         // this class.
         AddProperty(PropertyIds.Entries, null, StorageClass.Dynamic, new EnumerationEntriesType());
      }
   }
}
