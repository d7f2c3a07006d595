/*
 * Hands out formatted document numbers from number-series rows, keyed by branch, module code and
 * transaction code. GenerateAsync and GenerateOrCreateAsync advance the stored counter inside a
 * serializable transaction, so concurrent callers cannot take the same number. PreviewAsync
 * computes the same next value without saving it. ResetAsync moves the counter back so that the
 * next generated number is the starting number. All of them share one next-number rule and the
 * Format helper.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Interfaces;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services;

public class NumberSeriesService : INumberSeriesService
{
    private readonly ErpDbContext _context;

    public NumberSeriesService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<string> GenerateAsync(
        long branchId,
        string moduleCode,
        string transactionCode)
    {
        // Serializable isolation keeps the read of CurrentNo and its update together. The
        // transaction is disposed in finally, which rolls it back if the commit was never reached,
        // for example when the series is manual.
        var transaction = await _context.Database
            .BeginTransactionAsync(System.Data.IsolationLevel.Serializable);

        try
        {
            var series = await FindSeriesAsync(
                branchId,
                moduleCode,
                transactionCode);

            if (series.IsManual)
            {
                throw new InvalidOperationException(
                    $"{series.TransactionName} uses manual numbering.");
            }

            // A counter below StartingNo means the series has not been used since it was created
            // or reset. With StartingNo 100 and CurrentNo 0 the next number is 100; with CurrentNo
            // 100 it is 101.
            var nextNumber =
                series.CurrentNo < series.StartingNo
                    ? series.StartingNo
                    : series.CurrentNo + 1;

            series.CurrentNo = nextNumber;

            await _context.SaveChangesAsync();
            await transaction.CommitAsync();

            return Format(
                series.Prefix,
                nextNumber,
                series.NoOfDigits,
                series.Suffix);
        }
        finally
        {
            await transaction.DisposeAsync();
        }
    }

    public async Task<string> PreviewAsync(
        long branchId,
        string moduleCode,
        string transactionCode)
    {
        // Reads without a transaction or a save, so the previewed number can differ from what a
        // later generate call returns.
        var series = await FindSeriesAsync(
            branchId,
            moduleCode,
            transactionCode);

        var nextNumber =
            series.CurrentNo < series.StartingNo
                ? series.StartingNo
                : series.CurrentNo + 1;

        return Format(
            series.Prefix,
            nextNumber,
            series.NoOfDigits,
            series.Suffix);
    }

    public async Task<string> GenerateOrCreateAsync(
        long branchId,
        string moduleCode,
        string transactionCode,
        string transactionName,
        int noOfDigits,
        string prefix = "")
    {
        var transaction = await _context.Database
            .BeginTransactionAsync(System.Data.IsolationLevel.Serializable);

        try
        {
            // Unlike FindSeriesAsync, this lookup ignores IsActive, so an existing inactive series
            // is used rather than a new one being created.
            var series = await _context.AdmNumberSeries.FirstOrDefaultAsync(x => x.BranchId == branchId && x.ModuleCode == moduleCode && x.TransactionCode == transactionCode && !x.IsDeleted);
            if (series == null)
            {
                series = new AdmNumberSeries
                {
                    BranchId = branchId,
                    ModuleCode = moduleCode,
                    TransactionCode = transactionCode,
                    TransactionName = transactionName,
                    Prefix = prefix,
                    StartingNo = 1,
                    CurrentNo = 0, // Will be incremented to 1
                    NoOfDigits = noOfDigits,
                    ResetType = "FY",
                    IsManual = false,
                    IsActive = true,
                    UserCreated = "SYSTEM"
                };
                _context.AdmNumberSeries.Add(series);
                // The new row is saved inside the same transaction before numbering. With
                // StartingNo 1 and CurrentNo 0 the first number is 1; prefix INV and 5 digits give
                // INV00001 plus any suffix.
                await _context.SaveChangesAsync();
            }

            if (series.IsManual)
            {
                throw new InvalidOperationException($"{series.TransactionName} uses manual numbering.");
            }

            var nextNumber = series.CurrentNo < series.StartingNo
                ? series.StartingNo
                : series.CurrentNo + 1;

            series.CurrentNo = nextNumber;
            await _context.SaveChangesAsync();
            await transaction.CommitAsync();
            return Format(series.Prefix, nextNumber, series.NoOfDigits, series.Suffix);
        }
        finally
        {
            await transaction.DisposeAsync();
        }
    }

    public async Task ResetAsync(long numberSeriesId)
    {
        var series = await _context.AdmNumberSeries.FindAsync(numberSeriesId)
            ?? throw new InvalidOperationException("Number series not found.");

        // Math.Max keeps the counter at zero or above. With StartingNo 1 it becomes 0, so the next
        // generated number is 1 again.
        series.CurrentNo = Math.Max(0, series.StartingNo - 1);
        await _context.SaveChangesAsync();
    }

    private async Task<AdmNumberSeries> FindSeriesAsync(
        long branchId,
        string moduleCode,
        string transactionCode)
    {
        return await _context.AdmNumberSeries
            .FirstOrDefaultAsync(x =>
                x.BranchId == branchId &&
                x.ModuleCode == moduleCode &&
                x.TransactionCode == transactionCode &&
                x.IsActive &&
                !x.IsDeleted)
            ?? throw new InvalidOperationException(
                $"Active number series '{moduleCode}/{transactionCode}' was not found.");
    }

    private static string Format(
        string prefix,
        int number,
        int digits,
        string suffix)
    {
        // PadLeft only widens: 42 with 5 digits becomes 00042, but 123456 with 5 digits stays
        // 123456.
        return prefix
               + number.ToString().PadLeft(digits, '0')
               + suffix;
    }
}
