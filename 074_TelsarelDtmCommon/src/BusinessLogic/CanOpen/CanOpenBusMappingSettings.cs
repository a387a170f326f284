/*
 * Supplies the transaction creator and response mapper that CanOpenBusMappingJob uses; each call
 * builds a new instance, and the creator is bound to the job's BusMappingConfig as it is at that
 * moment.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using BusinessLogic.CanOpen.TransactionCreation;
    using BusinessLogic.CanOpen.TransactionMapping;

    internal static class CanOpenBusMappingSettings
    {
        public static ICanOpenTransactionCreator CreateCanOpenTransactionCreator(CanOpenBusMappingJob busMappingJob)
        {
            return new CanOpenTransactionCreator(busMappingJob.BusMappingConfig);
        }

        public static ICanOpenTransactionResponseMapper CreateCanOpenTransactionMapper(CanOpenBusMappingJob busMappingJob)
        {
            return new ReadSdoResponseMapper(busMappingJob, null);
        }
    }
}
