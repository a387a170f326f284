/*
 * An immutable pair naming a parameter and the id of one of its properties; only the constructor
 * sets them.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace SydaRio.DtmManager.Parameter.Model.Parameters
{
    public class PropertyChangedInfo
	{
		public PropertyChangedInfo(ParameterCore parameter, int propertyId)
		{
            PropertyId = propertyId;
            Parameter = parameter;
		}

		public ParameterCore Parameter { get; private set; }

        public int PropertyId { get; private set; }
	}
}
