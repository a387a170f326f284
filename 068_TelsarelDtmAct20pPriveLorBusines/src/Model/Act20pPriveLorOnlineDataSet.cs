/*
 * Builds an online parameter model from a device model definition during construction. Unlike the
 * offline model, it adds every parameter definition without an availability filter and no
 * initialization flag parameter. Ushort and float arrays become dedicated binary online parameters
 * that are always marked insecure, and other types go through the shared AddParameter extension.
 * Online dependencies become reference rules and online validation rules become post-validations,
 * and default values are applied after everything is registered.
 */
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Online;
using System.Linq;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Parameter.Online;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using static Telsarel.Dtm.Common.BusinessLogic.Model.ParameterModelExtensionMethods;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
   public class Act20pPriveLorOnlineDataSet : OnlineParameterModel
   {
      /// <summary>
      /// The type context is passed to the base before SetupParameters adds any parameter.
      /// </summary>
      public Act20pPriveLorOnlineDataSet(IDeviceModelDefinition deviceModelDefinition)
         : base(new Act20pPriveLorOnlineTypeContext())
      {
         SetupParameters(deviceModelDefinition);
      }

      /// <summary>
      /// In addition to the offline flags, this stores readability, writability, insecurity and
      /// whether the value is dynamic. Otherwise it follows the same register, set-defaults,
      /// add-to-group sequence.
      /// </summary>
      public BinaryShortArrayOnlineParameter AddBinaryShortArrayParameter(string id, ResourceToken label, ushort[] value, ResourceToken unit, bool editable, bool readable, bool writable, bool insecure, bool isDynamic)
      {
         // The explicit cast throws InvalidCastException if ParameterAccess returns a different
         // parameter type.
         var parameter = (BinaryShortArrayOnlineParameter)ParameterAccess.AddParameter(id, BinaryShortArrayOnlineParameter.ParameterTypeId);
         parameter.DefaultValue = value;
         SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);
         DefaultParameterGroup.AddParameter(parameter, true);
         return parameter;
      }

      public BinaryFloatArrayOnlineParameter AddBinaryFloatArrayParameter(string id, ResourceToken label, float[] value, ResourceToken unit, bool editable, bool readable, bool writable, bool insecure, bool isDynamic)
      {
         var parameter = (BinaryFloatArrayOnlineParameter)ParameterAccess.AddParameter(id, BinaryFloatArrayOnlineParameter.ParameterTypeId);
         parameter.DefaultValue = value;
         SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);
         DefaultParameterGroup.AddParameter(parameter, true);
         return parameter;
      }


      /// <summary>
      /// Besides the validation error, this also resets ErrorInfo to null, so each new parameter
      /// starts valid, error-free and visible.
      /// </summary>
      private void SetBaseProperties(OnlineParameter parameter, ResourceToken label, ResourceToken unit, bool editable, bool readable, bool writable, bool insecure, bool isDynamic)
      {
         parameter.Unit = unit;
         parameter.Label = label;
         parameter.IsEditable = editable;
         parameter.IsReadable = readable;
         parameter.IsWriteable = writable;
         parameter.IsInsecure = insecure;
         parameter.IsDynamic = isDynamic;
         parameter.IsValid = true;

         parameter.ErrorInfo = null;
         parameter.ValidationError = null;
         parameter.Visible = true;
      }

      /// <summary>
      /// Creates one reference rule per source id toward the same target property, always declaring
      /// the source type as UShortArray.
      /// </summary>
      private void AddDependency(Dependency dependency)
      {
         foreach (string id in dependency.SourceParameterIds)
         {
            AddReferenceRule(id, (ushort)ParameterType.UShortArray, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
         }
      }

      /// <summary>
      /// Every definition is added, with no offline/online availability filter.
      /// </summary>
      private void AddParametersFromDefinitions(System.Collections.Generic.IEnumerable<ParameterDefinition> parameters)
      {
         foreach (ParameterDefinition par in parameters)
         {
            if (par.ParameterType == ParameterType.UShortArray)
            {
               var p = (ValueParameterDefinition<ushort[]>)par;
               // Insecure is always true for array parameters; readable and writable come from the
               // definition and dynamic from par.IsDynamic.
               var onlineParameter = AddBinaryShortArrayParameter(p.Id, C(p.Label), p.DefaultValue, C(p.Unit), p.Editable, p.Readable, p.Writable, true,
                                                                  par.IsDynamic);
               // The description is assigned without a null check, so par.Description is passed to
               // C even when it is null.
               onlineParameter.Description = C(par.Description);
               // Overrides the Visible = true set in SetBaseProperties.
               onlineParameter.Visible= par.Visible;
            }
            else if (par.ParameterType == ParameterType.FloatArray)
            {
               var p = (ValueParameterDefinition<float[]>)par;
               var onlineParameter = AddBinaryFloatArrayParameter(p.Id, C(p.Label), p.DefaultValue, C(p.Unit), p.Editable, p.Readable, p.Writable, true,
                                                                  par.IsDynamic);
               onlineParameter.Description = C(par.Description);
               onlineParameter.Visible = par.Visible;
            }
            else // rely on default type
            {
               // Types other than the two arrays are handed as the whole definition to the
               // AddParameter extension method.
               OnlineValueParameter parameter = this.AddParameter(par);
               parameter.Description = C(par.Description);
               parameter.Visible = par.Visible;
            }
         }
      }

      private void AddReferenceRules(System.Collections.Generic.IEnumerable<Dependency> dependencies)
      {
         foreach (Dependency dependency in dependencies)
         {
            AddDependency(dependency);
         }
      }

      /// <summary>
      /// Adds one post-validation per source parameter and property id pair, each aimed at the
      /// rule's target with a null final argument.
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
         AddParametersFromDefinitions(deviceModelDefinition.Parameters);
         // Dependencies are enumerated directly, whereas ValidationRules may be null, and then no
         // validation rules are added.
         AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOnlineDependency));
         if (deviceModelDefinition.ValidationRules != null)
         {
            AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOnlineRule));
         }

         // Runs only after all parameters and rules exist.
         ApplyDefaultValues();
      }
   }
}
