/*
 * Records that describe paging, which defaults to page 1 with 20 items, and sorting, which
 * defaults to ascending.
 */
namespace IxneRex.Core.Specifications;

public record PagingSpecification(int PageNo = 1, int PageSize = 20);

public record SortingSpecification(string SortBy, bool Descending = false);
