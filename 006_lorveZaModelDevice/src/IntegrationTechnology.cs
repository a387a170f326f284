/*
 * Named integration technology whose integer Id is assigned by the application, not generated by
 * the database.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace lorveZa.Model.Device
{
  [DataContract]
  public class IntegrationTechnology
  {
    [DataMember]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Id { get; set; }
    [DataMember]
    public string Name { get; set; }
  }
}
