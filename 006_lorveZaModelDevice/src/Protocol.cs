/*
 * Protocol entity whose Name is limited to 100 characters and carries a unique index, so two
 * protocols cannot share a name.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace lorveZa.Model.Device
{
    /// <summary>
    /// Communication protocol.
    /// </summary>
    [DataContract]
    public class Protocol
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        [Index(IsUnique = true)]
        [MaxLength(100)]
        public string Name { get; set; }
    }
}
