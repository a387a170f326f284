/*
 * Declares the class ArrayView, which has no members.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Views
{
    public class ArrayView
    {
    }
}
