/*
 * Holds a custom action code and a Topic instance, both exposed as shared constants.
 */
using Telsarel.Core.Shared;

namespace Telsarel.Act20mFrqAoDtm.Dtm.DataAccess
{
    public class Act20mFrqAoDtmConstant
    {
        public const int CustomActionRestoreFactoryDefaultValues = 0x1A;

        /// <summary>
        /// Built once when the class initializes, so every reader shares this single instance.
        /// </summary>
        public static readonly Topic RestoreFactoryDataTopic = new Topic("factorydata.restore.topic");
    }
}
