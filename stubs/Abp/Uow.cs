// Stand-in for the options of Volo.Abp.Uow, which no registry serves here. Nothing opens units of
// work in this stand-in; the options only hold what a module configures.
namespace Volo.Abp.Uow
{
    public enum UnitOfWorkTransactionBehavior
    {
        Auto,
        Enabled,
        Disabled
    }

    public class AbpUnitOfWorkDefaultOptions
    {
        public UnitOfWorkTransactionBehavior TransactionBehavior { get; set; }
    }
}
