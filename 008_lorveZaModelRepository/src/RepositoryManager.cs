/*
 * Enumerations naming a kind of change and the kind of object it affects.
 */
using lorveZa.Model.Acl;
using lorveZa.Model.Device;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace lorveZa.Model.Repository
{
    public enum OperationType { Insert, Delete, Update }

    public enum ObjectType {  Repository, DevicePackage, DeviceType, User }
}
