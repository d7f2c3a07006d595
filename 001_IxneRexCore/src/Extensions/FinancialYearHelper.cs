/*
 * Builds four-digit codes for years running April to March; for example, 15 March 2025 falls in
 * the year starting April 2024, giving "2425".
 */
namespace IxneRex.Core.Extensions;

public static class FinancialYearHelper
{
    public static string Code(DateTime fromDate) =>
        $"{fromDate.Year % 100:D2}{(fromDate.Year + 1) % 100:D2}";

    public static string CodeForDate(DateTime date)
    {
        var start = new DateTime(date.Year, 4, 1);
        if (date < start) start = start.AddYears(-1);
        return Code(start);
    }
}
