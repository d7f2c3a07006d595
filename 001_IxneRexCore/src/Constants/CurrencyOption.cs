namespace IxneRex.Core.Constants;

/// <summary>
/// One currency of CurrencyCatalog: ISO code, name and symbol.
/// </summary>
public record CurrencyOption(string Code, string Name, string Symbol);
