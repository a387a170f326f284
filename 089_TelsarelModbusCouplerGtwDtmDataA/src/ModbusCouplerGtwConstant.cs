using System;
using System.Collections.Generic;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCouplerGtw.Dtm.DataAccess
{
   public static class ModbusCouplerGtwConstant
   {
      /// <summary>
      /// Error is the first member, so an unset or default status reads as Error.
      /// </summary>
      public enum CouplerAcyclicCmdStatus
      {
         Error,
         IO,
         Busy
      }

      /// <summary>
      /// Each member used for a register lookup needs an entry in ModbusCouplerRegisterMapping.
      /// </summary>
      public enum CouplerModuleDataTypes
      {
         IoLinkAcyclicWrite,
         IoLinkAcyclicRead,
         ModuleParameter,
         ModuleProcessDataInput,
         ModuleProcessDataOutput,
         ModuleDiagnosticData,
         ModuleProcessAlarm,
         /// <summary>
         /// Single-register entries like this one use the same value for first and last.
         /// </summary>
         NumOfModules,
         /// <summary>
         /// 10752..10879 is 128 registers, and with 2 registers per id that covers 64 module ids.
         /// </summary>
         ModuleIds,
         /// <summary>
         /// Function code 43 is 0x2B, which is read together with MEI type 0x0E.
         /// </summary>
         ModuleInformation
      }

      /// <summary>
      /// This Function Code will execute the catching of PDO Configuration.
      /// </summary>
      public const int ModuleParameterizePageFunctionId = 26;

      //Function Code for restore default values of module parameters.
      public const int CustomActionRestoreDefaultValues = 26;
      //Function Code for save module parameter data
      public const int CustomActionSaveModuleParameters = 27;

      /// <summary>
      /// Each entry is (first register, last register, register stride per module, read function
      /// code, write function code), and a null function code means that direction has no mapping.
      /// For example, ModuleParameter spans 49152..51199, which is 2048 registers, so a stride of
      /// 256 gives 8 blocks. Each 2048-register process, diagnostic or alarm range with a stride of
      /// 32 gives 64 blocks.
      /// </summary>
      public static Dictionary<CouplerModuleDataTypes, (ushort, ushort, ushort?, byte?, byte?)> ModbusCouplerRegisterMapping
      = new Dictionary<CouplerModuleDataTypes, (ushort, ushort, ushort?, byte?, byte?)>(){
         {CouplerModuleDataTypes.IoLinkAcyclicWrite,  (11264, 11264, null, null, 16)}//FC16 – Word Write
        ,{CouplerModuleDataTypes.IoLinkAcyclicRead, (11520, 11520, null, 6, null)}//FC06 – Read Word
        ,{CouplerModuleDataTypes.ModuleParameter, (49152, 51199, 256, 3, 16)}//FC03 – Read Word, //FC16 – Word Write
        ,{CouplerModuleDataTypes.ModuleProcessDataInput, (32768, 34815, 32, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.ModuleProcessDataOutput, (36864, 38911, 32, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.ModuleDiagnosticData, (40960, 43007, 32, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.ModuleProcessAlarm, (45056, 47103, 32, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.NumOfModules, (10238, 10238, null, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.ModuleIds, (10752, 10879, 2, 4, null)}//FC04 – Read Input Register
        ,{CouplerModuleDataTypes.ModuleInformation,  (192, 255, 1, 43, null)}//FC 2B/0E - Read Device Identification
      };


      /// <summary>
      /// Dictionary which maps module id from module information to module name
      /// </summary>
      public static Dictionary<uint, string> ModuleIdNames
         = new Dictionary<uint, string>(){
            { 239222637, "UR20-4AI-I-HART-16-DIAG" }
           ,{ 67245380, "UR20-4AI-UI-16-DIAG" }
           ,{ 17018832, "UR20-16DO-P" }
         };

      /// <summary>
      /// Topic, which defines the identification for the used module parameter
      /// data save action.
      /// </summary>
      public static readonly Topic SaveModuleParameterTopic
         = new Topic("moduleparameter.data.save.topic");

      /// <summary>
      /// Topic, which defines the identification for the used module parameter
      /// default data restore action.
      /// </summary>
      public static readonly Topic RestoreDefaultModuleParameterTopic
         = new Topic("moduleparameter.defaultdata.restore.topic");

      /// <summary>
      /// Fixed FC Index for IO-Link Devices
      /// </summary>
      public const ushort FIIndex = 65098;

      //Counter will be used by WriteToDevice operartions in the case of 256 bytes of data in request to allow time for PFC to complete write operation in Acyclic communication
      public const ushort AcyclicCmdBusyStatusRetryCount = 40;

   }
}
