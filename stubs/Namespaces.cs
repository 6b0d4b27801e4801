/*
 * Stand-ins for the namespaces Parse and SDK that BalanceController imports: nothing in them is used.
 */
namespace Parse
{
}

namespace SDK
{
}
