/*
 * Data-less marker attribute, allowed on every kind of code element.
 */
using System;

namespace Telsarel.Core.DataAccess.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoReorder : Attribute
    {
    }
}
