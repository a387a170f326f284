using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using Fdt;

namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// This class is responsible for creating user interface controls according to the ParameterType information stored in 
    /// a parameter. The control data is sent to the user interface via serializable communication objects. 
    /// </summary>
    public class UiMapper
    {

        #region Constructor

        /// <summary>
        /// Public constructor to create a new instance of this class.
        /// </summary>
        public UiMapper(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
            // Without a culture, every token is translated by the resource provider's overload
            // that takes no culture instead of a fixed one.
            _cultureInfo = null;
        }

        /// <summary>
        /// Public constructor to create a new instance of this class.
        /// </summary>
        public UiMapper(IResourceProvider resourceProvider, CultureInfo culture)
        {
            _resourceProvider = resourceProvider;
            // A null culture here behaves the same as the one-argument constructor.
            _cultureInfo = culture;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the UI control data for the given parameter.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>A new ParameterUiInfo instance holding the ui control data.</returns>
        public ParameterUiInfo GetControlData(IParameterAccess parameterAccess, string parameterId)
        {
            // get parameter
            var parameter = parameterAccess.GetParameter(parameterId) as ParameterCore;

            // create the control data
            return CreateControlData(parameter);
        }

        /// <summary>
        /// Creates data for the ui control which can display the given parameter.
        /// </summary>
        /// <param name="parameter">The parameter for which the control is created.</param>
        /// <returns>Returns a new ParameterUiInfo instance, which is used to display the information of the given parameter in the user interface.</returns>
        public virtual ParameterUiInfo CreateControlData(ParameterCore parameter)
        {
            // create return value
            ParameterUiInfo parameterUiInfo = new ParameterUiInfo
                                                  {
                                                      Id = parameter.Id, 
                                                      Modified = parameter.IsDirty
                                                  };

            // available
            if (parameter.HasProperty(ParameterProperty.NotAvailable))
            {
                // The property states unavailability, so it is inverted; when the property is
                // absent, Available keeps its default and the NotAvailable branch of the state
                // message is skipped.
                parameterUiInfo.Available = !parameter.GetProperty<bool>(ParameterProperty.NotAvailable);
            }

            // enabled
            if (parameter.HasProperty(ParameterProperty.Enabled))
            {
                parameterUiInfo.Enabled = parameter.GetProperty<bool>(ParameterProperty.Enabled);
            }

            // read only
            if (parameter.HasProperty(ParameterProperty.Writeable))
            {
                // Writeable is inverted into ReadOnly; a parameter without the property keeps the
                // default ReadOnly value.
                parameterUiInfo.ReadOnly = !parameter.GetProperty<bool>(ParameterProperty.Writeable);
            }
        
            // visible
            if (parameter.HasProperty(ParameterProperty.Visible))
            {
                parameterUiInfo.Visible = parameter.GetProperty<bool>(ParameterProperty.Visible);
            }
            
            // unit
            if (parameter.HasProperty(ParameterProperty.Unit))
            {                                                                                           
               // Unit, validation error, label, description and every caption all pass through
               // TranslateToken, so the mapper's culture governs all displayed text.
               parameterUiInfo.Unit = TranslateToken(parameter.GetProperty<ResourceToken>(ParameterProperty.Unit));               
            }

            // refreshing
            if (parameter.HasProperty(ParameterProperty.InRefreshState))
            {
                parameterUiInfo.Refreshing = parameter.GetProperty<bool>(ParameterProperty.InRefreshState);
            }

            // semantic error
            if (parameter.HasProperty(ParameterProperty.SemanticErrorMessage))
            {
                // The semantic error is copied untranslated, unlike the validation error, and it
                // is shown as the state message only when the parameter is unavailable and neither
                // invalid nor modified.
                parameterUiInfo.SemanticError = parameter.GetProperty<string>(ParameterProperty.SemanticErrorMessage);
            }
            
            // valid
            if (parameter.HasProperty(ParameterProperty.Valid))
            {
                parameterUiInfo.Valid = parameter.GetProperty<bool>(ParameterProperty.Valid);
            }

            // validation error
            if (parameter.HasProperty(ParameterProperty.ValidationErrorMessage))
            {
                // This text becomes the state message whenever Valid is explicitly false, taking
                // precedence over every other state.
                parameterUiInfo.ValidationError = TranslateToken(parameter.GetProperty<ResourceToken>(ParameterProperty.ValidationErrorMessage));               
            }

            // label
            if (parameter.HasProperty(ParameterProperty.Label))
            {                                                                                           
               parameterUiInfo.Label = TranslateToken(parameter.GetProperty<ResourceToken>(ParameterProperty.Label));               
            }

            // description
            if (parameter.HasProperty(ParameterProperty.Description))
            {                                                                                                         
               parameterUiInfo.Description = TranslateToken(parameter.GetProperty<ResourceToken>(ParameterProperty.Description));
            }

            // display format
            if (parameter.HasProperty(ParameterProperty.DisplayFormat))
            {
                parameterUiInfo.DisplayFormat = parameter.GetProperty<string>(ParameterProperty.DisplayFormat);
            }

            // edit format
            if (parameter.HasProperty(ParameterProperty.EditFormat))
            {
                parameterUiInfo.EditFormat = parameter.GetProperty<string>(ParameterProperty.EditFormat);
            }

            // the serialized value
            if (parameter.HasProperty(ParameterProperty.Value))
            {
                // get the value
                var value = parameter.GetProperty<object>(ParameterProperty.Value);

                // is value valid?
                if (value != null)
                {
                    // serialize the value
                    parameterUiInfo.SerializedValue.Serialize(value);
                }
            }

            // distinct values
            if (parameter.HasProperty(ParameterProperty.DistinctValues))
            {
                // A null distinct-values collection leaves DistinctValues unset; it is not
                // replaced with an empty array.
                var distincts = parameter.GetProperty<IEnumerable>(ParameterProperty.DistinctValues);

                if (distincts != null)
                {
                    var distinctValues = new List<DistinctValueUiInfo>();
                    foreach (var dist in distincts)
                    {
                        // Items that are not DistinctValue are skipped, so the array can be
                        // shorter than the source collection.
                        var distincValue = dist as DistinctValue;
                        if (distincValue != null)
                        {
                            // serialize the value
                            var serializedValue = new SerializedValue();
                            // Each distinct value gets its own SerializedValue, while the
                            // parameter's own value is serialized into the instance that
                            // parameterUiInfo already holds.
                            serializedValue.Serialize(distincValue.GetValue());                        

                            // create the distinct value ui info
                            var distinctValueUiInfo = new DistinctValueUiInfo
                            {
                                Index = distincValue.Index,
                                Caption = TranslateToken(distincValue.Caption),
                                SerializedValue = serializedValue
                            };

                            distinctValues.Add(distinctValueUiInfo);
                        }
                    }

                    parameterUiInfo.DistinctValues = distinctValues.ToArray();
                }
            }

            // enum entries
            if (parameter.HasProperty(ParameterProperty.EnumerationValues))
            {
                // Unlike distinct values, this collection has no null check, so a parameter that
                // holds the property with a null value makes the foreach throw.
                var enumEntries = parameter.GetProperty<IEnumerable>(ParameterProperty.EnumerationValues);

                var entries = new List<EnumEntryUiInfo>();
                foreach (var en in enumEntries)
                {
                    // Entries of other types are dropped; the enumeration value becomes the UI
                    // index.
                    var enumerationEntry = en as EnumerationEntry;
                    if (enumerationEntry != null)
                    {
                        // create the enum entry ui info
                        var enumEntryUiInfo = new EnumEntryUiInfo
                        {
                            Index = enumerationEntry.Value,
                            Caption = TranslateToken(enumerationEntry.Caption),
                            Tag = enumerationEntry.Tag 
                        };

                        entries.Add(enumEntryUiInfo);
                    }
                }

                parameterUiInfo.EnumEntries = entries.ToArray();
            }

            // This must run after all properties are copied, because the state message is derived
            // from Valid, Modified, Available, Refreshing and the error texts set above.
            SetStateMessage(parameterUiInfo);

            return parameterUiInfo;
        }

        /// <summary>
        /// Applies the ui value to the parameter.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="parameterUiInfo">A newly deserialized instance of ui data.</param>
        public virtual void ApplyParameterUiValue(IParameterAccess parameterAccess, string parameterId, ParameterUiInfo parameterUiInfo)
        {
            // get the parameter
            var parameter = parameterAccess.GetParameter(parameterId) as ParameterCore;

            // apply the value
            ApplyParameterUiValue(parameter, parameterUiInfo);
        }

        /// <summary>
        /// Applies the user interface value to the parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parameterUiInfo">The parameter ui info containing the new ui value.</param>
        public virtual void ApplyParameterUiValue(ParameterCore parameter, ParameterUiInfo parameterUiInfo)
        {
            // The overload that takes a parameter id reaches this check with null when the lookup
            // fails or the result is not a ParameterCore.
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (parameterUiInfo == null)
            {
                throw new ArgumentNullException("parameterUiInfo");
            }

            // the serialized value
            if (parameter.HasProperty(ParameterProperty.Value))
            {
                // deserialize the value
                var value = parameterUiInfo.SerializedValue.Deserialize<object>();

                // apply the value to the parameter
                parameter.SetProperty<object>(ParameterProperty.Value, value);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Translates the given token based on the current culture.
        /// </summary>
        /// <param name="token">The token to translate.</param>
        /// <returns>Returns the translated token.</returns>
        private string TranslateToken(ResourceToken token)
        {
            // Every translation goes through here, so a culture fixed at construction wins over
            // any culture the provider would use on its own.
            return _cultureInfo == null ? _resourceProvider.TranslateToken(token) : _resourceProvider.TranslateToken(token, _cultureInfo);
        }

        /// <summary>
        /// Sets the state message of the specified ParameterUiInfo instance.
        /// </summary>
        /// <param name="parameterUiInfo">The ParameterUiInfo instance.</param>
        private void SetStateMessage(ParameterUiInfo parameterUiInfo)
        {
            // Priority order: invalid, then modified, then unavailable, then refreshing. For
            // example, a modified parameter that is also refreshing shows only the modified text.
            // If none of these holds, the message is reset to empty.
            var stateMessage = string.Empty;
            if (parameterUiInfo.Valid.HasValue && !parameterUiInfo.Valid.Value)
            {
                stateMessage = parameterUiInfo.ValidationError;
            }
            else if (parameterUiInfo.Modified.HasValue && parameterUiInfo.Modified.Value)
            {
                stateMessage = TranslateToken(new ResourceToken("dtmMANAGER3_Standard_Library", "ModifiedState"));
            } 
            else if (parameterUiInfo.Available.HasValue && !parameterUiInfo.Available.Value)
            {
                // An unavailable parameter shows its semantic error when one exists and falls back
                // to the generic translated state text otherwise.
                stateMessage = string.IsNullOrEmpty(parameterUiInfo.SemanticError)
                              ? TranslateToken(new ResourceToken("dtmMANAGER3_Standard_Library", "InSecureState"))
                              : parameterUiInfo.SemanticError;
            } 
            else if (parameterUiInfo.Refreshing.HasValue && parameterUiInfo.Refreshing.Value)
            {
                stateMessage = TranslateToken(new ResourceToken("dtmMANAGER3_Standard_Library", "RefreshingState"));
            }            

            // reset a state message
            parameterUiInfo.StateMessage = stateMessage;
        }

        #endregion

        /// <summary>
        /// The resource provider.
        /// </summary>
        protected readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// The culture info.
        /// </summary>
        protected readonly CultureInfo _cultureInfo;
    }
}
