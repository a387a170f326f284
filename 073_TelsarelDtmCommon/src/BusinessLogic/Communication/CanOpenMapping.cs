/*
 * Describes where one device parameter sits in a CANopen object dictionary by index, subindex,
 * length and mask; the generic subclass adds delegates that convert between raw data and a value
 * of type T.
 */
using System;
using Cynorix.Datatypes;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public abstract class CanOpenMapping
    {
        public string ParameterId { get; set; }
        public uint Index { get; set; }
        public uint SubIndex { get; set; }
        public uint Length { get; set; }
        public string Mask { get; set; }

        public string Aka { get; set; }

    }

    public class CanOpenMapping<T> : CanOpenMapping
    {
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }
    }
}
