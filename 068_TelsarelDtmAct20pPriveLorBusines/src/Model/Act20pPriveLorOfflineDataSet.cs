/*
 * Builds an offline parameter model from a device model definition, entirely inside the
 * constructor. A boolean "OfflineDataInitialized" parameter is added first. Then each definition
 * marked available offline is added: ushort and float arrays become dedicated binary parameter
 * types, and all other types go through the shared AddParameter extension. Offline dependencies
 * then become reference rules, and offline validation rules become post-validations. Default
 * values are applied last, so rules referring to parameter ids are only added once those
 * parameters are registered.
 */
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using System.Linq;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Offline;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using static Telsarel.Dtm.Common.BusinessLogic.Model.ParameterModelExtensionMethods;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
   public class Act20pPriveLorOfflineDataSet : OfflineParameterModel
   {
      /// <summary>
      /// The type context is handed to the base before any parameter is added, and all setup runs
      /// here, so the instance is fully populated when the constructor returns.
      /// </summary>
      public Act20pPriveLorOfflineDataSet(IDeviceModelDefinition deviceModelDefinition)
         : base(new Act20pPriveLorOfflineTypeContext())
      {
         SetupParameters(deviceModelDefinition);
      }

      /// <summary>
      /// Registers the parameter under the binary short array type id and sets its default value
      /// and common flags. It then adds the parameter to the default group and returns it so
      /// callers can adjust it further.
      /// </summary>
      public BinaryShortArrayOfflineParameter AddBinaryShortArrayParameter(string id, ResourceToken label, ushort[] value, ResourceToken unit, bool editable)
      {
         // The explicit cast throws InvalidCastException if ParameterAccess returns a different
         // parameter type.
         var parameter = (BinaryShortArrayOfflineParameter)ParameterAccess.AddParameter(id, BinaryShortArrayOfflineParameter.ParameterTypeId);

         parameter.DefaultValue = value;
         SetBaseProperties(parameter, label, unit, editable);
         DefaultParameterGroup.AddParameter(parameter, true);
         return parameter;
      }

      public BinaryFloatArrayOfflineParameter AddBinaryFloatArrayParameter(string id, ResourceToken label, float[] value, ResourceToken unit, bool editable)
      {
         var parameter = (BinaryFloatArrayOfflineParameter)ParameterAccess.AddParameter(id, BinaryFloatArrayOfflineParameter.ParameterTypeId);

         parameter.DefaultValue = value;
         SetBaseProperties(parameter, label, unit, editable);
         DefaultParameterGroup.AddParameter(parameter, true);
         return parameter;
      }

      /// <summary>
      /// Every parameter starts valid, visible and without a validation error; AddParameters
      /// overrides Visible afterwards from the definition.
      /// </summary>
      private void SetBaseProperties(OfflineParameter parameter, ResourceToken label, ResourceToken unit, bool editable)
      {
         parameter.Unit = unit;
         parameter.Label = label;
         parameter.IsEditable = editable;
         parameter.IsValid = true;

         parameter.ValidationError = null;
         parameter.Visible = true;
      }

      /// <summary>
      /// Creates one reference rule per source id, all aimed at the same target property; sources
      /// "A" and "B" give two rules. The source type argument is always UShortArray.
      /// </summary>
      private void AddDependency(Dependency dependency)
      {
         foreach (string id in dependency.SourceParameterIds)
         {
            AddReferenceRule(id, (ushort)ParameterType.UShortArray, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
         }
      }

      private void AddParameters(System.Collections.Generic.IEnumerable<ParameterDefinition> parameters)
      {
         // Empty label and unit, default false and not editable; it is registered before any
         // definition parameter.
         AddBoolParameter("OfflineDataInitialized", C(string.Empty), false, C(string.Empty), false);
         // Definitions without IsAvailableOffline are skipped entirely.
         foreach (ParameterDefinition par in parameters.Where(definition => definition.IsAvailableOffline))
         {
            if (par.ParameterType == ParameterType.UShortArray)
            {
               // A UShortArray definition must be a ValueParameterDefinition<ushort[]>, otherwise
               // the cast throws.
               var p = (ValueParameterDefinition<ushort[]>)par;
               var offlineParameter = AddBinaryShortArrayParameter(p.Id, C(p.Label), p.DefaultValue, C(p.Unit), p.Editable);
               // A null description leaves the parameter's description untouched instead of
               // passing null to C.
               if (par.Description != null)
               {
                  offlineParameter.Description = C(par.Description);
               }

               // Replaces the Visible = true set in SetBaseProperties.
               offlineParameter.Visible = par.Visible;
            }
            else if (par.ParameterType == ParameterType.FloatArray)
            {
               var p = (ValueParameterDefinition<float[]>)par;
               var offlineParameter = AddBinaryFloatArrayParameter(p.Id, C(p.Label), p.DefaultValue, C(p.Unit), p.Editable);
               if (par.Description != null)
               {
                  offlineParameter.Description = C(par.Description);
               }

               offlineParameter.Visible = par.Visible;
            }
            else // rely on default type
            {
               // Any type other than the two arrays is handed as the whole definition to the
               // AddParameter extension method.
               OfflineValueParameter parameter = this.AddParameter(par);
               if (par.Description != null)
               {
                  parameter.Description = C(par.Description);
               }

               parameter.Visible = par.Visible;
            }
         }
      }

      private void AddReferenceRules(System.Collections.Generic.IEnumerable<Dependency> offlineDependencies)
      {
         foreach (Dependency dependency in offlineDependencies)
         {
            AddDependency(dependency);
         }
      }

      /// <summary>
      /// Adds one post-validation per source parameter and property id pair; two properties on one
      /// source and one on another give three calls.
      /// </summary>
      private void AddValidationRule(ValidationRule validationRule)
      {
         foreach (ParameterProperties sourceParameterProperty in validationRule.SourceParameterProperties)
         {
            foreach (ushort propertyId in sourceParameterProperty.PropertyIds)
            {
               AddPostValidation(sourceParameterProperty.ParameterId, propertyId, validationRule.TargetParameterId, validationRule.Action, null);
            }
         }
      }

      private void AddValidationRules(System.Collections.Generic.IEnumerable<ValidationRule> validationRules)
      {
         foreach (ValidationRule validationRule in validationRules)
         {
            AddValidationRule(validationRule);
         }
      }

      private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
      {
         AddParameters(deviceModelDefinition.Parameters);
         // ValidationRules may be null, in which case no validation rules are added; Dependencies
         // is enumerated directly.
         AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOfflineDependency));
         if (deviceModelDefinition.ValidationRules != null)
         {
            AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOfflineRule));
         }

         ApplyDefaultValues();
      }

      /// <summary>
      /// Declared with new, so it forwards the flags unchanged only when called through this type;
      /// calls through a base-typed reference reach the base method directly.
      /// </summary>
      public new void EnableRules(EnableRulesFlags flags)
      {
         base.EnableRules(flags);
      }
   }
}
