/*
 * Builds CANopen parameter mappings from the device's bus mapping definitions and creates bus
 * mapping jobs over them. SetupBusMapping converts each CanOpenMapping into an SDO parameter
 * mapping and appends it to a list owned by the model. CreateBusMappingJob hands that same list
 * object, not a copy, to a new configuration for each job. Setup therefore has to run before jobs
 * are created, or the jobs' mapping lookups for read and write requests find nothing.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using BusinessLogic.CanOpen.BusMapping;
    using BusinessLogic.CanOpen.ParameterMapping;
    using BusinessLogic.Communication;
    using SydaRio.DtmManager.Communication;

    /// <summary>
    ///     This class can create the bus mapping job and setup default.
    /// </summary>
    public class CanOpenBusMappingModel : BusMappingModelBase
    {
        private readonly IBusMappings busMappings;

        private readonly List<CanOpenParameterMappingBase> mappings = new List<CanOpenParameterMappingBase>();

        public CanOpenBusMappingModel(IBusMappings busMappings)
        {
            this.busMappings = busMappings;
        }

        internal IList<CanOpenParameterMappingBase> Mappings
        {
            get
            {
                return this.mappings;
            }
        }

        public override void SetupBusMapping()
        {
            // A missing or empty mapping dictionary leaves the list unchanged.
            if (this.busMappings.CanOpenMappings == null || this.busMappings.CanOpenMappings.Count == 0)
            {
                return;
            }

            // Each call appends to the list without clearing it, so calling this twice adds every
            // mapping again.
            foreach (CanOpenMapping canOpenMapping in this.busMappings.CanOpenMappings.Values)
            {
                var parameterMapping = CreateParameterMapping(canOpenMapping);

                this.Mappings.Add(parameterMapping);
            }
        }

        public override BusMappingJobBase CreateBusMappingJob(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.IWorkingCopy workingCopy)
        {
            // The job's configuration wraps this same list, so mappings added afterwards are
            // visible to it.
            CanOpenBusMappingConfiguration busMappingConfig = new CanOpenBusMappingConfiguration(this.mappings);
            return new CanOpenBusMappingJob(parameterReadRequests, parameterWriteRequests, workingCopy, busMappingConfig);
        }

        private static CanOpenParameterMappingBase CreateParameterMapping(CanOpenMapping canOpenMapping)
        {
            // The comparison is on the exact runtime type, so a subclass of one of these generic
            // types matches no branch; any other type argument returns null.
            Type type = canOpenMapping.GetType();

            // Decide the parameter mapping type through the type of mapping.
            if (type == typeof(CanOpenMapping<int>))
            {
                return CreateParameterMapping((CanOpenMapping<int>)canOpenMapping);
            }

            if (type == typeof(CanOpenMapping<bool>))
            {
                return CreateParameterMapping((CanOpenMapping<bool>)canOpenMapping);
            }

            if (type == typeof(CanOpenMapping<uint>))
            {
                return CreateParameterMapping((CanOpenMapping<uint>)canOpenMapping);
            }

            if (type == typeof(CanOpenMapping<byte>))
            {
                return CreateParameterMapping((CanOpenMapping<byte>)canOpenMapping);
            }

            if (type == typeof(CanOpenMapping<string>))
            {
                return CreateParameterMapping((CanOpenMapping<string>)canOpenMapping);
            }

            if (type == typeof(CanOpenMapping<ulong>))
            {
                return CreateParameterMapping((CanOpenMapping<ulong>)canOpenMapping);
            }

            return null;
        }

        /// <summary>
        /// Copies ID, index, subindex, length, encoded data and both conversion delegates into an
        /// SdoParameterMapping of the same value type.
        /// </summary>
        private static CanOpenParameterMappingBase CreateParameterMapping<T>(CanOpenMapping<T> canOpenMapping)
        {
            return new SdoParameterMapping<T>(canOpenMapping.ParameterId, canOpenMapping.Index, canOpenMapping.SubIndex, 
                canOpenMapping.Length, 0, canOpenMapping.EncodedData, canOpenMapping.ConvertToTargetType, canOpenMapping.ConvertFromTargetType);
        }
    }
}
