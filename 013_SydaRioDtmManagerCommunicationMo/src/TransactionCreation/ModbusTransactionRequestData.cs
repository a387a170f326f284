using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// A base class for modbus transaction request data.
    /// The request data contain information recorded in modbus mapping, such as Starting address, type, length.
    /// The information can be used for creating transaction request.
    /// </summary>
    abstract class ModbusTransactionRequestData
    {
        #region constructor
        /// <summary>
        /// Each request data owns its own mapping list; mappings are only appended, so index 0 is
        /// the start and the last index is the end.
        /// </summary>
        protected ModbusTransactionRequestData()
        {
            _containedMappings = new List<ModbusParameterMappingBase>();
        }
        
        #endregion

        #region public property

        /// <summary>
        /// Must be set before IsSequentialParameterMapping is called, since the limit checks in the
        /// subclasses read their maximum quantities from it.
        /// </summary>
        public ModbusBusMappingConfiguration BusMappingConfig { get; set; }
        #endregion

        #region protected property

        /// <summary>
        /// Parameter mapping list.
        /// </summary>
        protected IList<ModbusParameterMappingBase> ContainedMappings { get { return _containedMappings; } }   
        #endregion

        #region public methods

        /// <summary>
        /// Add parameter mapping information.
        /// </summary>
        /// <param name="mapping">Modbus mapping information.</param>
        public void Add(ModbusParameterMappingBase mapping)
        {
            _containedMappings.Add(mapping);
        }     

        /// <summary>
        /// Start address of request data.
        /// </summary>
        /// <returns>The start address of the in mapping.</returns>
        /// <exception cref="T:System.ArgumentException"> 
        /// There is no any mapping in this request data.
        /// </exception> 
        public ushort GetStartAddress()
        {
            // An empty group has no start; callers reach this only through a group that already
            // holds at least one mapping.
            if(_containedMappings.Count <= 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "mappings is empty."));
            }

            return _containedMappings[0].Address;
        }

        /// <summary>
        /// Check if the mapping portion is assigned exactly to generated register addresses.
        /// </summary>
        /// <param name="mapping">The parameter mapping information.</param>
        /// <returns>
        /// True if it is , otherwise false.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"> Parameter mapping is null.</exception> 
        public bool IsSequentialParameterMapping(ModbusParameterMappingBase mapping)
        {
            if(mapping == null)
            {
                throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, "mapping."));
            }

            // An empty group is never sequential, so a mapping offered to it is not treated as
            // joining a run.
            if(_containedMappings.Count <= 0)
            {
                return false;
            }

            ushort endAddress = GetEndAddress();

            // Only a gap after the end address breaks the run; a mapping at or before the end,
            // such as a second field in the same register, still counts as sequential.
            if(mapping.Address > endAddress + 1)
            {
                return false;
            }

            // Being contiguous is not enough: the group is also split when adding the mapping
            // would exceed the bus quantity limit.
            return !ExceedMaximumMemoryUnits(mapping);
        }

        /// <summary>
        /// Get Modbus transaction request data.
        /// </summary>
        /// <returns>
        /// List of Modbus transaction request data.
        /// </returns>
        public virtual IEnumerable<ModbusTransactionRequestData> GetRequestData()
        {
            // By default one group becomes exactly one request; overriding allows one group to
            // expand into several.
            return new List<ModbusTransactionRequestData>(){this};
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Add a bundle parameter mappings.
        /// </summary>
        /// <param name="mappings">A collection of parameter mappings.</param>
        protected void AddRange(IEnumerable<ModbusParameterMappingBase> mappings)
        {
            _containedMappings.AddRange(mappings);
        }

        /// <summary>
        /// Get end address.
        /// </summary>
        /// <returns>End address of the request data.</returns>
        /// <exception cref="T:System.ArgumentException">There is no any mapping in this request data.</exception>
        protected abstract ushort GetEndAddress();

        /// <summary>
        /// Check if the request data plus this mapping will exceed Maximum quantity on memory units.
        /// </summary>
        /// <param name="mapping">Will be added into this request data.</param>
        /// <returns>true if it is, otherwise false.</returns>
        protected abstract bool ExceedMaximumMemoryUnits(ModbusParameterMappingBase mapping);
        #endregion

        #region private field
        private readonly List<ModbusParameterMappingBase> _containedMappings;
        #endregion
    }
}
