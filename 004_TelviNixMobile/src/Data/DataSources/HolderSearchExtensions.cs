using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.DataSources;

public static class HolderSearchExtensions
{
    /// <summary>
    /// Splits holders into two tiers: those whose MId starts with the input come first, exact MId
    /// match at the top, then the rest ranked by DisplayName. Every input holder appears exactly
    /// once in the result.
    /// </summary>
    public static List<Holder> SortFilteredResults(this IEnumerable<Holder> holders, string input, Action cancellationCheckpoint = null)
    {
        // Perform case-insensitive search and sorting in-memory
        // Need to perform the query separately from the sorting, to allow C# to handle the sorting logic when the data is in memory.
        var holdersResults = holders.ToArray(); // Execute the database query only once

        // Check for cancellation
        cancellationCheckpoint?.Invoke();

        // OrderByDescending on a bool puts true before false, so an exact MId match sorts ahead of
        // mere prefix matches.
        var sortedExactMatches = holdersResults
            .Where(h => h.MId.StartsWith(input, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(h => h.MId.Equals(input, StringComparison.CurrentCultureIgnoreCase)) // Exact match first
            .ThenBy(h => h.MId.ToLower())
            .ToList();

        // Check for cancellation
        cancellationCheckpoint?.Invoke();

        // Lowercased once so the Contains test below does not lowercase the input per element.
        var filterLower = input.ToLower();

        // Complement of the first tier's filter, so no holder is listed twice. DisplayName prefix
        // matches come first, then names containing the input anywhere, then the rest
        // alphabetically.
        var sortedPartialExactMatches = holdersResults
            .Where(h => !h.MId.StartsWith(input, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(h => h.DisplayName.StartsWith(input, StringComparison.CurrentCultureIgnoreCase))
            .ThenByDescending(h => h.DisplayName.ToLower().Contains(filterLower))
            .ThenBy(h => h.DisplayName.ToLower());

        // The second query is lazy and only runs here, after the checkpoint above.
        var combinedResults = sortedExactMatches.Concat(sortedPartialExactMatches)
            .ToList(); // Use Concat for combining LINQ queries

        // Check for cancellation
        cancellationCheckpoint?.Invoke();

        return combinedResults;
    }
}
