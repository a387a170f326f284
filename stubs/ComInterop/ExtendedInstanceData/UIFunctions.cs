// Stands in for ExtendedInstanceData.UIFunctions, the dtmMANAGER's numbers of the standard user interface functions
// (the same numbers the other version of the DTM base uses as literals: 8 offline, 10 online, 14 compare).
namespace ExtendedInstanceData
{
    public enum UIFunctions
    {
        FUNCTION_UI_SYNC_DEV_2_PC = 8,
        FUNCTION_UI_SYNC_PC_2_DEV = 10,
        FUNCTION_UI_COMPARE = 14,
    }
}
