/*
 * Holds long-form and physical details for one item: descriptions, manufacturer data, weights and
 * dimensions, shelf-life and expiry-alert days, handling text and file paths. It links back to its
 * item through InvItemId and the Item navigation.
 */
using System.ComponentModel.DataAnnotations.Schema;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
    /// <summary>
    /// Names the mapped table explicitly, so renaming the class does not change the table name.
    /// </summary>
    [Table("InvItemAddl")]
    public class InvItemAddl : BaseEntity
    {
        public long InvItemAddlId { get; set; }

        public long InvItemId { get; set; }
        /// <summary>
        /// null! only silences the nullable warning; the reference is still null until it is
        /// assigned or loaded.
        /// </summary>
        public InvItem Item { get; set; } = null!;

        public string? Description { get; set; }

        public string? TechnicalDescription { get; set; }

        public string? Specification { get; set; }

        public string? ManufacturerName { get; set; }

        public string? ManufacturerPartNo { get; set; }

        public string? CountryOfOrigin { get; set; }

        /// <summary>
        /// Weights and dimensions are nullable, so "not recorded" is kept apart from a real zero;
        /// DimensionUnit is free text and nothing here checks it.
        /// </summary>
        public decimal? NetWeight { get; set; }

        public decimal? GrossWeight { get; set; }

        public decimal? Length { get; set; }

        public decimal? Width { get; set; }

        public decimal? Height { get; set; }

        public string? DimensionUnit { get; set; }

        /// <summary>
        /// Both are whole numbers of days; null means no value was given.
        /// </summary>
        public int? ShelfLifeDays { get; set; }

        public int? ExpiryAlertDays { get; set; }

        public string? StorageCondition { get; set; }

        public string? HandlingInstructions { get; set; }

        public string? WarrantyDetails { get; set; }

        public string? ImagePath { get; set; }

        public string? DocumentPath { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
