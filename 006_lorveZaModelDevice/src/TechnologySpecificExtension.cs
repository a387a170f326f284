/*
 * Abstract base for technology-specific data attached to a device type, identified only by a Guid.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace lorveZa.Model.Device
{
  [DataContract]
  public abstract class TechnologySpecificExtension
  {
    public Guid Id { get; set; }
  }
}
