namespace AppDomainExtension.Configuration
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Serialised by data contract, so renaming members or enum values changes the stored form.
   /// </summary>
   [DataContract]
   public class AppDomainExtensionConfiguration
   {
      [DataMember]
      public AppDomainCreationMode AppDomainCreationMode { get; set; }
   }

   [DataContract]
   public enum AppDomainCreationMode
   {
      /// <summary>
      /// CommController is running directly within host process. Changes in DTMs can be done while running (even
      /// if not recommended). Everything within a single AppDomain.
      /// </summary>
      [EnumMember]
      Off,
      /// <summary>
      /// CommController is running also within a single shared AppDomain (CommControllerShared) of host process. Changes in DTMs can be done while running (even
      /// if not recommended). No work isolation between FDT objects.
      /// Communication with CommController is isolated though (multiple AppDomains).
      /// </summary>
      [EnumMember]
      SharedAppDomain,
      /// <summary>
      /// CommController is running also within its own AppDomain (CommControllerShared) of host process. Changes in DTMs can be done while running (even
      /// if not recommended).
      /// Every FDT object gets its own AppDomain. Change any DTM file to update the DTM.
      /// </summary>
      [EnumMember]
      OneAppDomainPerFdtObject,
      /// <summary>
      /// CommController is running also within its own AppDomain (CommControllerShared) of host process. Changes in DTMs can be done while running (even
      /// if not recommended).
      /// FDT objects using the same DTM share an AppDomain. Every Frame shares an AppDomain (due to connectionController and ActiveXBridge).
      /// </summary>
      [EnumMember]
      OneAppDomainPerDtm
   }
}
