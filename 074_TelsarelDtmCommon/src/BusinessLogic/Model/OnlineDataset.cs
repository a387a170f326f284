/*
 * Builds an online parameter model from a device model definition in one constructor pass.
 * Parameters are added first, then reference rules from dependencies marked online, then
 * post-validations from validation rules marked online. Default values are applied last, once
 * every parameter and rule is registered.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
	#region using

	using System.Collections.Generic;
   using System.Linq;
   using SydaRio.DtmManager.Globalization;
   using SydaRio.DtmManager.Parameter.Dependencies;
	using SydaRio.DtmManager.Parameter.Model;
   using SydaRio.DtmManager.Parameter.Types.Online;

	#endregion

	internal class OnlineDataset : OnlineParameterModel
	{
		private const ushort ValuePropertyId = 14;

		public OnlineDataset(IDeviceModelDefinition deviceModelDefinition)
		{
			SetupParameters(deviceModelDefinition);
		}
      
      /// <summary>
      /// Adds a rule which causes an user feedback in the form of an UI marker when corrupt values are entered by the user.
      /// </summary>
      /// <param name="validationRule"></param>
      private void AddValidationRule(ValidationRule validationRule)
      {
         // Adds one AddPostValidation per pair of source parameter and property id. For example,
         // two source parameters with three and one property ids give four calls, all aimed at the
         // rule's single target and with null as the last argument.
         foreach (ParameterProperties sourceParameterProperty in validationRule.SourceParameterProperties)
         {
            foreach (ushort sourceProperty in sourceParameterProperty.PropertyIds)
            {
               AddPostValidation(
                  sourceParameterProperty.ParameterId,
                  sourceProperty,
                  validationRule.TargetParameterId,
                  validationRule.Action,
                  null);
            }
         }
      }

		private void AddDependency(Dependency dependency)
		{
			// Adds one reference rule per source id, each from that source's ValuePropertyId
			// constant to the target's TargetPropertyId, carrying the dependency's Action and
			// State. An empty SourceParameterIds adds no rule.
			foreach (string sourceParameterId in dependency.SourceParameterIds)
			{
				AddReferenceRule(
					sourceParameterId,
					ValuePropertyId,
					dependency.TargetParameterId,
					dependency.TargetPropertyId,
					dependency.Action,
					dependency.State);
			}
		}

		private void AddParametersFromDefinitions(IEnumerable<ParameterDefinition> parameters)
		{
			foreach (var parameter in parameters)
			{
				var onlineParameter = this.AddParameter(parameter);
				// Description goes through C and Visible is copied after AddParameter returns,
				// because the extension methods forward neither of them.
				onlineParameter.Description = this.C(parameter.Description);
				onlineParameter.Visible = parameter.Visible;
			}
		}

      private void AddReferenceRules(IEnumerable<Dependency> dependencies)
      {
         foreach (Dependency dependency in dependencies)
         {
               AddDependency(dependency);
         }
      }

      private void AddValidationRules(IEnumerable<ValidationRule> validationRules)
      {
         foreach (ValidationRule validationRule in validationRules)
         {
               AddValidationRule(validationRule);
         }
      }

      private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
		{
			AddParametersFromDefinitions(deviceModelDefinition.Parameters);

			// Dependencies is filtered without a null check, so it must be non-null; Where throws
			// ArgumentNullException otherwise. ValidationRules may be null and is then skipped.
			AddReferenceRules(
            deviceModelDefinition.Dependencies.Where(
                  dependency => dependency.IsOnlineDependency));
         if (deviceModelDefinition.ValidationRules != null)
         {
            AddValidationRules(
               deviceModelDefinition.ValidationRules 
                  .Where(validationRule => validationRule.IsOnlineRule));
         }
			this.ApplyDefaultValues();
		}
	}
}
