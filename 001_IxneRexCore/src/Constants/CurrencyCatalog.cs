/*
 * Holds a fixed list of currencies, each with a code, name and symbol, and finds one by its code.
 * The list is built once, when the class is first used, and every caller shares it.
 */
namespace IxneRex.Core.Constants;

/// <summary>
/// ERP default currency list.
/// </summary>
public static class CurrencyCatalog
{
    /// <summary>
    /// Entries are sorted by code. Symbols repeat: CNY and JPY share one, and so do LKR and PKR.
    /// Only the code identifies a currency.
    /// </summary>
    public static IReadOnlyList<CurrencyOption> All { get; } =
    [
        new("AED", "UAE Dirham", "د.إ"),
        new("AUD", "Australian Dollar", "A$"),
        new("BDT", "Bangladeshi Taka", "৳"),
        new("CAD", "Canadian Dollar", "C$"),
        new("CHF", "Swiss Franc", "CHF"),
        new("CNY", "Chinese Yuan", "¥"),
        new("EUR", "Euro", "€"),
        new("GBP", "Pound Sterling", "£"),
        new("HKD", "Hong Kong Dollar", "HK$"),
        new("IDR", "Indonesian Rupiah", "Rp"),
        new("INR", "Indian Rupee", "₹"),
        new("JPY", "Japanese Yen", "¥"),
        new("KES", "Kenyan Shilling", "KSh"),
        new("KWD", "Kuwaiti Dinar", "د.ك"),
        new("LKR", "Sri Lankan Rupee", "Rs"),
        new("MYR", "Malaysian Ringgit", "RM"),
        new("NGN", "Nigerian Naira", "₦"),
        new("NPR", "Nepalese Rupee", "रू"),
        new("NZD", "New Zealand Dollar", "NZ$"),
        new("OMR", "Omani Rial", "ر.ع."),
        new("PKR", "Pakistani Rupee", "Rs"),
        new("QAR", "Qatari Riyal", "ر.ق"),
        new("SAR", "Saudi Riyal", "﷼"),
        new("SGD", "Singapore Dollar", "S$"),
        new("THB", "Thai Baht", "฿"),
        new("USD", "US Dollar", "$"),
        new("ZAR", "South African Rand", "R")
    ];

    /// <summary>
    /// Trims the input and compares codes ignoring case, so " usd " finds the US Dollar entry. A
    /// null or unknown code returns null.
    /// </summary>
    public static CurrencyOption? Find(string code) =>
        All.FirstOrDefault(x => string.Equals(x.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase));
}
