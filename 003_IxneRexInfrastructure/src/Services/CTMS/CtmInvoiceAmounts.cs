/*
 * Computes an invoice's taxable amount and GST split, and checks a set of lines for a positive
 * billable total, rounding every amount to two places away from zero.
 */
using System;
using System.Collections.Generic;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>
/// Amount-calculation helpers for invoices.
/// </summary>
internal static class CtmInvoiceAmounts
{
    internal static (decimal taxable, decimal cgst, decimal sgst, decimal igst) Calculate(decimal quantity, decimal rate, decimal gstRate, bool inclusive, bool interState)
    {
        if (quantity <= 0 || rate < 0 || gstRate < 0) throw new InvalidOperationException("Invalid invoice quantity, rate or GST rate.");
        var gross = Round(quantity * rate);
        // Inclusive rates take the tax out of the gross: quantity 2 at rate 59 with 18% gives
        // gross 118 and taxable 100.
        var taxable = inclusive && gstRate > 0 ? Round(gross / (1 + gstRate / 100m)) : gross;
        // Inclusive tax is the remainder, so taxable plus tax equals gross exactly.
        var totalTax = inclusive ? gross - taxable : Round(taxable * gstRate / 100m);
        // SGST gets what is left after rounding CGST, so a tax of 0.05 splits into 0.03 and 0.02
        // and no cent is lost.
        var cgst = interState ? 0 : Round(totalTax / 2m);
        return (taxable, cgst, interState ? 0 : totalTax - cgst, interState ? totalTax : 0);
    }

    internal static void ValidateBillableTotal(IEnumerable<(int Line, decimal Quantity, decimal? Rate)> lines)
    {
        var total = 0m;
        foreach (var line in lines)
        {
            if (line.Quantity <= 0 || line.Rate is null || line.Rate.Value < 0) throw new InvalidOperationException($"Check the billing quantity and rate for DC line {line.Line} before generating the invoice.");
            total += Round(line.Quantity * line.Rate.Value);
        }

        // Also rejects an empty sequence, or lines that are each valid but all at rate zero.
        if (total <= 0) throw new InvalidOperationException("The invoice total must be greater than zero. Correct the billing quantities and sales rates on the DC, then retry. No invoice has been posted.");
    }

    private static decimal Round(decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
}
