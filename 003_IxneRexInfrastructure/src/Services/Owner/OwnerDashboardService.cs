/*
 * Builds the owner's dashboard for one branch by running a series of read-only queries and filling
 * one OwnerDashboardDto with the results. Queries run one after another, each awaited before the
 * next starts, because a single DbContext cannot run two operations at once. Sales, receipts and
 * receivables come first, then today's vehicle loads, cylinder counts, production batches and
 * driver status. Alerts are built last, partly from figures already stored on the DTO, so those
 * sections must stay above the alert section.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneRex.Core.DTOs.Owner;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Enums.Sales;
using IxneRex.Core.Interfaces.Owner;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Owner
{
    public class OwnerDashboardService : IOwnerDashboardService
    {
        /// <summary>
        /// Shared by every query in the service; all reads use AsNoTracking, so nothing loaded here
        /// is tracked for saving.
        /// </summary>
        private readonly ErpDbContext _context;

        /// <summary>
        /// Filled cylinders at the store below this count raise the LowStock alert: 49 triggers it,
        /// 50 does not.
        /// </summary>
        private const int LowStockThreshold = 50;
        /// <summary>
        /// Posted sales with a balance whose date falls before today minus this many days count as
        /// overdue.
        /// </summary>
        private const int OverdueDays = 30;

        public OwnerDashboardService(ErpDbContext context) => _context = context;

        public async Task<OwnerDashboardDto> GetDashboardAsync(long branchId, string ownerName)
        {
            // Falls back to the rupee sign when the branch is not found or its company has no
            // currency symbol; the symbol is used only in the overdue alert text.
            var sym = await _context.AdmBranches.AsNoTracking()
                .Where(x => x.BranchId == branchId)
                .Select(x => x.Company.CurrencySymbol)
                .FirstOrDefaultAsync() ?? "₹";

            // Every section below writes into this one object, which is returned unchanged at the
            // end.
            var dto = new OwnerDashboardDto { OwnerName = ownerName };

            // ---- Branch -------------------------------------------------
            dto.BranchName = (await _context.AdmBranches.AsNoTracking()
                .Where(b => b.BranchId == branchId)
                .Select(b => b.BranchName)
                .FirstOrDefaultAsync()) ?? "";

            // Server-local midnight; every "today" filter in the method is derived from this one
            // value.
            var today = DateTime.Today;

            // ---- Sales and collections today ---------------------------
            //
            // Sales figures come from the operational sales table; cash
            // collected comes from posted receipt vouchers.

            var salesToday = await _context.SalesTransactions.AsNoTracking()
                .Where(s => s.BranchId == branchId && !s.IsDeleted && s.Status == SalesStatus.Posted
                            && s.SalesDate == DateOnly.FromDateTime(today))
                .GroupBy(_ => 1)
                .Select(g => new
                {
                    Amount = g.Sum(x => x.NetAmount),
                    Count = g.Count()
                })
                .FirstOrDefaultAsync();

            // GroupBy on a constant folds all matching rows into one group, so the sum and count
            // come back in a single query; with no matching rows there is no group,
            // FirstOrDefaultAsync yields null and both figures become 0.
            dto.Kpis.SalesToday = salesToday?.Amount ?? 0;
            dto.Kpis.SalesInvoicesToday = salesToday?.Count ?? 0;

            // Receipts = cash collected from customers today. If no receipt
            // voucher type exists yet (fresh install before first receipt),
            // skip the query rather than running an empty IN (...) clause.
            var receiptTypeIds = await _context.AccVoucherTypes.AsNoTracking()
                .Where(t => t.BranchId == branchId && !t.IsDeleted
                            && (t.VoucherType == VoucherType.Receipt || t.VoucherType == VoucherType.CashReceipt || t.VoucherType == VoucherType.BankReceipt))
                .Select(t => t.AccVoucherTypeId)
                .ToListAsync();

            // When no receipt type exists, CollectionsToday is not assigned here and keeps
            // whatever value the DTO starts with.
            if (receiptTypeIds.Count > 0)
            {
                // Receipt vouchers are totalled by TotalDebit; the nullable cast makes SumAsync
                // return null rather than fail when no voucher matches, and that null becomes 0.
                dto.Kpis.CollectionsToday = await _context.AccVouchers.AsNoTracking()
                    .Where(v => v.BranchId == branchId && !v.IsDeleted
                                && v.Status == VoucherStatus.Posted
                                && v.VoucherDate == DateOnly.FromDateTime(today)
                                && receiptTypeIds.Contains(v.AccVoucherTypeId))
                    .SumAsync(v => (decimal?)v.TotalDebit) ?? 0;
            }

            // ---- Outstanding receivables ------------------------------
            //
            // Reads SalesTransactions directly, so the figure moves in step
            // with sales.
            var outstandingRow = await _context.SalesTransactions.AsNoTracking()
                .Where(s => s.BranchId == branchId && !s.IsDeleted && s.Status == SalesStatus.Posted
                            && s.BalanceAmount > 0)
                .GroupBy(_ => 1)
                .Select(g => new
                {
                    Amount = g.Sum(x => x.BalanceAmount),
                    Customers = g.Select(x => x.CustomerLedgerId).Distinct().Count()
                })
                .FirstOrDefaultAsync();

            // Covers every posted sale with a positive balance, whatever its date, not just
            // today's.
            dto.Kpis.OutstandingTotal = outstandingRow?.Amount ?? 0;
            // Counts distinct customer ledgers, so three unpaid invoices from two customers give
            // 2.
            dto.Kpis.OutstandingCustomers = outstandingRow?.Customers ?? 0;

            // ---- Deliveries --------------------------------------------
            var loadsToday = await _context.CtmVehicleLoads.AsNoTracking()
                .Where(l => l.BranchId == branchId && !l.IsDeleted && l.LoadDate >= today && l.LoadDate < today.AddDays(1))
                .Select(l => new
                {
                    l.CtmVehicleLoadId,
                    l.RefNo,
                    l.Status,
                    l.DriverName,
                    l.DriverMobileNo,
                    DeliveredQty = l.Details.Count(d => d.Status == CtmVehicleLoadDetailStatus.Delivered),
                    TotalQty = l.Details.Count(d => d.Status != CtmVehicleLoadDetailStatus.Cancelled),
                    PendingOld = false
                })
                .ToListAsync();

            // Loads are selected with a half-open range from today's midnight up to, but not
            // including, tomorrow's, so loads at any time of day on today's date are included.
            dto.Deliveries.Date = today;
            // Total includes cancelled loads.
            dto.Deliveries.Total = loadsToday.Count;
            dto.Deliveries.Completed = loadsToday.Count(l => l.Status == CtmVehicleLoadStatus.Completed);
            // PartiallyDelivered counts as pending along with Loaded and InTransit, so Total minus
            // Completed, Pending and Cancelled leaves loads in other statuses.
            dto.Deliveries.Pending = loadsToday.Count(l => l.Status == CtmVehicleLoadStatus.Loaded || l.Status == CtmVehicleLoadStatus.InTransit || l.Status == CtmVehicleLoadStatus.PartiallyDelivered);
            // Cancelled loads are counted separately so the owner sees them without their being
            // treated as pending.
            dto.Deliveries.Cancelled = loadsToday.Count(l => l.Status == CtmVehicleLoadStatus.Cancelled);
            // Adds up detail rows marked Delivered; each detail row counts as one cylinder.
            dto.Deliveries.CylindersDelivered = loadsToday.Sum(l => l.DeliveredQty);

            // The KPI counts completed loads, not cylinders delivered.
            dto.Kpis.DeliveriesToday = dto.Deliveries.Completed;

            // ---- Cylinders by movement status --------------------------
            var cylByMovement = await _context.CtmCylinders.AsNoTracking()
                .Where(c => c.BranchId == branchId && !c.IsDeleted)
                .GroupBy(c => new { c.MovementStatus, c.Status })
                .Select(g => new
                {
                    g.Key.MovementStatus,
                    g.Key.Status,
                    Count = g.Count()
                })
                .ToListAsync();

            // Groups are per pair of movement status and location status, so Total counts every
            // non-deleted cylinder even where a pair matches no bucket below.
            dto.Cylinders.Total = cylByMovement.Sum(x => x.Count);
            foreach (var x in cylByMovement)
            {
                switch (x.MovementStatus)
                {
                    // A movement bucket counts a group only when the location status matches that
                    // movement.
                    case CtmCylinderMovementStatus.StockIn:
                        if (x.Status == CtmCylinderStatus.AtStore) dto.Cylinders.FilledStockIn += x.Count;
                        break;
                    // For example, ten StockIn cylinders at the store add 10 to FilledStockIn,
                    // while three StockIn cylinders in transit add nothing here and only 3 to
                    // OutForDelivery below.
                    case CtmCylinderMovementStatus.EmptyReceipt:
                        if (x.Status == CtmCylinderStatus.AtStore) dto.Cylinders.EcrIn += x.Count;
                        break;
                    case CtmCylinderMovementStatus.EmptyOutForRefilling:
                        if (x.Status == CtmCylinderStatus.AtFillingStation) dto.Cylinders.ExternalRefill += x.Count;
                        break;
                    case CtmCylinderMovementStatus.Sales:
                        if (x.Status == CtmCylinderStatus.WithParty) dto.Cylinders.WithParty += x.Count;
                        break;
                }
                // This switch reads only the location status, whatever the movement, so the
                // buckets need not add up to Total.
                switch (x.Status)
                {
                    case CtmCylinderStatus.InTransit:
                        dto.Cylinders.OutForDelivery += x.Count;
                        break;
                    case CtmCylinderStatus.Scrapped:
                        dto.Cylinders.Scrapped += x.Count;
                        break;
                }
            }

            // ---- Production today --------------------------------------
            var prodAgg = await _context.CtmProductionBatches.AsNoTracking()
                .Where(b => b.BranchId == branchId && !b.IsDeleted && b.BatchDate >= today && b.BatchDate < today.AddDays(1))
                .GroupBy(_ => 1)
                .Select(g => new
                {
                    Target = g.Sum(x => x.TargetQty),
                    Completed = g.Sum(x => x.CompletedQty),
                    Active = g.Count(x => x.Status == CtmProductionBatchStatus.InProgress),
                    CompletedBatches = g.Count(x => x.Status == CtmProductionBatchStatus.Closed),
                    Pending = g.Count(x => x.Status == CtmProductionBatchStatus.InProgress && x.CompletedQty < x.TargetQty)
                })
                .FirstOrDefaultAsync();

            dto.Production.Date = today;
            dto.Production.Target = prodAgg?.Target ?? 0;
            dto.Production.Completed = prodAgg?.Completed ?? 0;
            dto.Production.ActiveBatches = prodAgg?.Active ?? 0;
            dto.Production.CompletedBatchesToday = prodAgg?.CompletedBatches ?? 0;
            // Pending counts InProgress batches still short of target, so it never exceeds
            // ActiveBatches: an InProgress batch at 80 of 100 counts in both, one at 100 of 100
            // counts only as active.
            dto.Production.PendingBatches = prodAgg?.Pending ?? 0;

            // ---- Drivers -----------------------------------------------

            // Drivers are named on CtmVehicleLoad rows, not linked to a
            // user account, so the only way to bucket them is by the
            // DriverMobileNo string. Only loads still in transit are read;
            // PendingQty counts Loaded details, DeliveredQty counts only
            // Delivered ones.
            var driverLoads = await _context.CtmVehicleLoads.AsNoTracking()
                .Where(l => l.BranchId == branchId && !l.IsDeleted && l.Status == CtmVehicleLoadStatus.InTransit)
                .Select(l => new
                {
                    l.CtmVehicleLoadId,
                    l.RefNo,
                    l.DriverName,
                    l.DriverMobileNo,
                    PendingQty = l.Details.Count(d => d.Status == CtmVehicleLoadDetailStatus.Loaded),
                    DeliveredQty = l.Details.Count(d => d.Status == CtmVehicleLoadDetailStatus.Delivered)
                })
                .ToListAsync();

            // Only InTransit loads are read here, so a driver whose load is still Loaded or
            // PartiallyDelivered shows as Available or Offline rather than OnDelivery.
            var drivers = await _context.AdmUsers.AsNoTracking()
                .Where(u => u.BranchId == branchId && !u.IsDeleted && u.IsActive && u.Role.RoleCode == "DRIVER")
                .Select(u => new
                {
                    u.UserId,
                    u.FullName,
                    u.MobileNo,
                    u.LastLoginOn
                })
                .ToListAsync();

            // Drivers with a blank mobile number are left out of the list entirely, since there is
            // nothing to match them to a load by.
            foreach (var d in drivers.Where(d => !string.IsNullOrWhiteSpace(d.MobileNo)))
            {
                // Mobile numbers are trimmed and compared without regard to case; if a driver is
                // on several in-transit loads, only the first match is shown.
                var load = driverLoads.FirstOrDefault(l =>
                    string.Equals(l.DriverMobileNo?.Trim(), d.MobileNo!.Trim(), StringComparison.OrdinalIgnoreCase));

                // The name written on the load wins over the account's full name unless it is
                // blank.
                var row = new OwnerDriverStatusDto
                {
                    UserId = d.UserId,
                    DriverName = string.IsNullOrWhiteSpace(load?.DriverName) ? d.FullName : load!.DriverName!,
                    MobileNo = d.MobileNo,
                    LastSeenOn = d.LastLoginOn
                };

                if (load != null)
                {
                    row.Status = "OnDelivery";
                    // AssignedOrders counts only Loaded and Delivered details, so details in any
                    // other status are excluded from both figures.
                    row.AssignedOrders = load.PendingQty + load.DeliveredQty;
                    // For example, a load with 4 Loaded and 6 Delivered details shows 10 assigned
                    // and 6 delivered.
                    row.DeliveredOrders = load.DeliveredQty;
                    row.CurrentLoadRefNo = load.RefNo;
                }
                else
                {
                    // A driver counts as Available when their last login falls within the 24 hours
                    // before now, such as 23 hours ago; one last seen 25 hours ago, or never, is
                    // Offline.
                    var active = d.LastLoginOn.HasValue && d.LastLoginOn.Value >= DateTime.Now.AddHours(-24);
                    row.Status = active ? "Available" : "Offline";
                }

                dto.Drivers.Add(row);
            }

            // Sorting by descending on a true or false value puts OnDelivery drivers first, then
            // each group is ordered by the name chosen above.
            dto.Drivers = dto.Drivers
                .OrderByDescending(d => d.Status == "OnDelivery")
                .ThenBy(d => d.DriverName)
                .ToList();

            // ---- Alerts ------------------------------------------------
            var alerts = dto.Alerts;
            // Reads the pending figure already stored on the DTO, so this alert depends on the
            // production section having run.
            if (dto.Production.PendingBatches > 0)
            {
                alerts.Add(new OwnerAlertDto
                {
                    Type = "ProductionPending",
                    Severity = "warning",
                    Title = $"{dto.Production.PendingBatches} production batch{(dto.Production.PendingBatches == 1 ? "" : "es")} pending",
                    Detail = $"Today's target {dto.Production.Target}, completed {dto.Production.Completed}.",
                    LinkUrl = "/CTMS/ProductionBatches"
                });
            }

            // Counts loads still in transit whose load date is before today's midnight, which
            // means any earlier date.
            var delayed = await _context.CtmVehicleLoads.AsNoTracking()
                .Where(l => l.BranchId == branchId && !l.IsDeleted
                            && l.Status == CtmVehicleLoadStatus.InTransit
                            && l.LoadDate < today)
                .CountAsync();
            if (delayed > 0)
            {
                alerts.Add(new OwnerAlertDto
                {
                    Type = "DeliveryDelayed",
                    Severity = "danger",
                    Title = $"{delayed} delivery load{(delayed == 1 ? "" : "s")} delayed",
                    Detail = "Vehicles still out from earlier dates.",
                    LinkUrl = "/CTMS/VehicleLoads"
                });
            }

            // Also fires when no filled stock is counted at all, because zero is below the
            // threshold.
            if (dto.Cylinders.FilledStockIn < LowStockThreshold)
            {
                alerts.Add(new OwnerAlertDto
                {
                    Type = "LowStock",
                    Severity = "warning",
                    Title = "Low filled cylinder stock",
                    Detail = $"Only {dto.Cylinders.FilledStockIn} filled cylinders in store (threshold {LowStockThreshold}).",
                    LinkUrl = "/Owner/Stock"
                });
            }

            // Overdue receivables: sales transactions still carrying a
            // positive BalanceAmount and more than OverdueDays old.
            var overdueRow = await _context.SalesTransactions.AsNoTracking()
                .Where(s => s.BranchId == branchId && !s.IsDeleted && s.Status == SalesStatus.Posted
                            && s.BalanceAmount > 0
                            && s.SalesDate < DateOnly.FromDateTime(today.AddDays(-OverdueDays)))
                .GroupBy(_ => 1)
                .Select(g => new
                {
                    Amount = g.Sum(x => x.BalanceAmount),
                    Count = g.Count()
                })
                .FirstOrDefaultAsync();

            // A row exists only when at least one invoice matched, so the alert is skipped when
            // nothing is overdue; the amount is formatted with two decimals using the current
            // culture.
            if (overdueRow != null)
            {
                alerts.Add(new OwnerAlertDto
                {
                    Type = "OverdueOutstanding",
                    Severity = "warning",
                    Title = "Outstanding receivables overdue",
                    Detail = $"{overdueRow.Count} invoices over {OverdueDays} days old - {sym}{overdueRow.Amount:N2} pending.",
                    LinkUrl = "/Owner/Reports"
                });
            }

            // Alerts appear in the order they were added: production, delayed deliveries, low
            // stock, then overdue receivables.
            return dto;
        }
    }
}
