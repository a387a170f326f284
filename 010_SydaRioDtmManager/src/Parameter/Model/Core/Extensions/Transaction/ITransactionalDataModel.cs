/*
 * Transaction control for a data model: begin, commit, roll back and count open transactions.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction
{
    public interface ITransactionalDataModel
    {
        int OpenTransactions();

        void BeginTransaction();

        void Commit();

        void Rollback();
    }
}
