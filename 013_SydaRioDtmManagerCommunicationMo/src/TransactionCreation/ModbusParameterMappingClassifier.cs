using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// ModbusParameterMappingClassifier
    /// </summary>
    class ModbusParameterMappingClassifier
    {
        #region Private Fields

        /// <summary>
        /// The instances of parameter mapping.
        /// </summary>
        private readonly IEnumerable<ModbusParameterMappingBase> _mappings;

        /// <summary>
        /// The instances of Coil parameter mapping.
        /// </summary>
        private List<ModbusParameterMappingBase> _coilMappings;

        /// <summary>
        /// The instances of DiscreteInput parameter mapping.
        /// </summary>
        private List<ModbusParameterMappingBase> _discreteInputMappings;

        /// <summary>
        /// The instances of HoldingRegister parameter mapping.
        /// </summary>
        private List<ModbusParameterMappingBase> _holdingRegisterMappings;

        /// <summary>
        /// The instances of InputRegister parameter mapping.
        /// </summary>
        private List<ModbusParameterMappingBase> _inputRegisterMappings;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusParameterMappingClassifier"/> class.
        /// </summary>
        /// <param name="mappings">The parameter mappings of a parameter set.</param>
        public ModbusParameterMappingClassifier(IEnumerable<ModbusParameterMappingBase> mappings)
        {
            if (mappings == null)
            {
                throw new ArgumentNullException("mappings");
            }

            // The sequence is kept as given and filtered lazily, so later changes to a backing
            // collection show only until each list is first built.
            _mappings = mappings;
        }

        #region Properties

        /// <summary>
        /// Gets the Coil parameter mappings.
        /// </summary>
        /// <value>
        /// The configuration details of Coil parameter mapping.
        /// </value>
        public ReadOnlyCollection<ModbusParameterMappingBase> CoilParameterMappings
        {
            get
            {
                // Each list is built and sorted once on first access and then cached; this is not
                // synchronized between threads.
                if (_coilMappings == null)
                {
                    _coilMappings = _mappings.Where(mapping => mapping is CoilParameterMapping).ToList();
                    // List.Sort needs the mappings to implement IComparable; otherwise it throws
                    // InvalidOperationException.
                    _coilMappings.Sort();
                }

                return _coilMappings.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the DiscreteInput parameter mappings.
        /// </summary>
        /// <value>
        /// The configuration details of DiscreteInput parameter mapping.
        /// </value>
        public ReadOnlyCollection<ModbusParameterMappingBase> DiscreteInputParameterMappings
        {
            get
            {
                if (_discreteInputMappings == null)
                {
                    _discreteInputMappings = _mappings.Where(mapping => mapping is DiscreteInputParameterMapping).ToList();
                    _discreteInputMappings.Sort();
                }

                return _discreteInputMappings.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the HoldingRegister parameter mappings.
        /// </summary>
        /// <value>
        /// The configuration details of HoldingRegister parameter mapping.
        /// </value>
        public ReadOnlyCollection<ModbusParameterMappingBase> HoldingRegisterParameterMappings
        {
            get
            {
                if (_holdingRegisterMappings == null)
                {
                    // The type test matches the base type, so every derived holding-register
                    // mapping is included.
                    _holdingRegisterMappings = _mappings.Where(mapping => mapping is HoldingRegisterParameterMappingBase).ToList();
                    _holdingRegisterMappings.Sort();
                }

                return _holdingRegisterMappings.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the InputRegister parameter mappings.
        /// </summary>
        /// <value>
        /// The configuration details of InputRegister parameter mapping.
        /// </value>
        public ReadOnlyCollection<ModbusParameterMappingBase> InputRegisterParameterMappings
        {
            get
            {
                if (_inputRegisterMappings == null)
                {
                    // The type test matches the base type, so every derived input-register mapping
                    // is included.
                    _inputRegisterMappings = _mappings.Where(mapping => mapping is InputRegisterParameterMappingBase).ToList();
                    _inputRegisterMappings.Sort();
                }

                return _inputRegisterMappings.AsReadOnly();
            }
        }

        #endregion
    }
}
