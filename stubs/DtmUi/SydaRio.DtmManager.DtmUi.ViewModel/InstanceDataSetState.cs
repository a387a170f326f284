// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): state of the instance data set.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum InstanceDataSetState
    {
        Ok,
        Modified,
    }
}
