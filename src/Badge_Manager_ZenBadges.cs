/*
 * Keeps a running total per Zen badge; a badge not yet counted starts from 0, because TryGetValue
 * leaves current at 0.
 */
using System.Collections.Generic;

/// <summary>
/// Zen mode's badge counts.
/// </summary>
public class Badge_Manager_ZenBadges
{
    public readonly Dictionary<Badge_Zen, int> counts = new Dictionary<Badge_Zen, int>();

    public void UpdateCount(Badge_Zen badge, int count)
    {
        int current;
        counts.TryGetValue(badge, out current);
        counts[badge] = current + count;
    }
}
