/*
 * Number format choices; None is 0 and the FLOAT members follow as 1 to 7.
 */
namespace Act20cParameterUI.DtmIntegration
{
    public enum FormatId
    {
        None,
        FLOAT_X,
        FLOAT_X_X,
        FLOAT_X_XX,
        FLOAT_X_XXX,
        FLOAT_X_XXXX,
        FLOAT_X_XXXXX,
        FLOAT_X_XXXXXX
    }
}
