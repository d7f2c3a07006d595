/*
 * Fixed group codes for the chart of accounts. There are four three-character top-level codes, for
 * assets, liabilities, income and expenses, and fourteen six-character subgroup codes. Each
 * subgroup code is its parent's code followed by a three-digit suffix.
 */
namespace IxneRex.Core.Constants.Accounts
{
    public static class AccGroupCodes
    {
        public const string Assets = "A01";
        public const string Liabilities = "L01";
        public const string Income = "I01";
        public const string Expenses = "E01";
        /// <summary>
        /// For example, CurrentAssets "A01001" is Assets "A01" followed by "001". Within each
        /// parent the suffixes count up from 001.
        /// </summary>
        public const string CurrentAssets = "A01001";
        public const string FixedAssets = "A01002";
        public const string Investments = "A01003";
        public const string MiscAssets = "A01004";
        public const string CurrentLiabilities = "L01001";
        public const string SecuredLoans = "L01002";
        public const string UnsecuredLoans = "L01003";
        public const string CapitalAccount = "L01004";
        public const string DirectIncome = "I01001";
        public const string IndirectIncome = "I01002";
        public const string SalesAccounts = "I01003";
        public const string DirectExpenses = "E01001";
        public const string IndirectExpenses = "E01002";
        public const string PurchaseAccounts = "E01003";
    }
}
