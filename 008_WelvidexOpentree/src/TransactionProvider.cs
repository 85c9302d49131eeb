/*
 * Base for transaction participants: the constructor rejects a null register and adds the new
 * provider to it, so each subclass instance joins that register's commit and rollback.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public abstract class TransactionProvider : ITransactionProvider
    {
        public abstract Task Commit();
        public abstract Task Rollback();

        protected ITransactionRegister TransactionRegister { get; private set; }

        [DebuggerHidden]
        public TransactionProvider(ITransactionRegister transactionRegister)
        {
            if(transactionRegister == null)
            {
                throw new ArgumentNullException(nameof(transactionRegister));
            }

            TransactionRegister = transactionRegister;
            // Runs before the subclass constructor body, so the register holds the provider before
            // the subclass's own fields are set.
            TransactionRegister.AddProvider(this);
        }
    }
}
