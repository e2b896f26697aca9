/*
 * Picks pairs of GameDataItem entries from a pool and removes each chosen pair from the caller's
 * list. ClearDoubleValuesItems keeps one random item per Value and sorts the pool ascending; the
 * percentage slicing in GetNextItems only reaches the high-value end when the pool is in that
 * order. All random choices go through GetNextItemIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidTriviaApp.Model;

namespace AndroidTriviaApp.Logic
{
    public class GameDataItemFetcherLogic
    {
        private Random _random = new Random();
        /// <summary>
        /// Every random index comes from here, in the range minInclusive to maxExclusive - 1.
        /// Because it is protected virtual, a derived class can return fixed indices.
        /// </summary>
        protected virtual int GetNextItemIndex(int minInclusive, int maxExclusive)
        {
            return _random.Next(minInclusive, maxExclusive);
        }

        public void ClearDoubleValuesItems(List<GameDataItem> items)
        {
            List<GameDataItem> noDuplicates = new List<GameDataItem>();
            HashSet<decimal> bank = new HashSet<decimal>();
            // Shuffling first means that when several items share a Value, a random one of them
            // survives.
            foreach (var i in items.OrderBy(x => Guid.NewGuid()))
            {
                if (!bank.Contains(i.Value))
                {
                    noDuplicates.Add(i);
                    bank.Add(i.Value);
                }
            }

            // The caller's list is rewritten in place.
            items.Clear();
            items.AddRange(noDuplicates.OrderBy(x => x.Value));
        }

        public List<GameDataItem> GetNextItems(List<GameDataItem> availableItems, int level)
        {
            // Shuffles the pair's order, then removes the first pool item matching each Value.
            // With duplicate Values, that may not be the returned object.
            List<GameDataItem> ReturnList(List<GameDataItem> items, GameDataItem item1, GameDataItem item2)
            {
                var pair = new List<GameDataItem>();
                pair.Add(item1);
                pair.Add(item2);
                var ret = pair.OrderBy(x => Guid.NewGuid()).ToList();
                items.RemoveAt(items.FindIndex(x => x.Value==item1.Value));
                items.RemoveAt(items.FindIndex(x => x.Value == item2.Value));
                return ret;
            }
            List<GameDataItem> returnList = new List<GameDataItem>();
            // With fewer than two items, an empty list is returned.
            if (availableItems.Count > 1)
            {
                if (level <= 3)
                {
                    // Candidates come from the top 30% of positions. For example, 10 items give
                    // start 7, so the candidates are at 7..9. Each must be at least 4x some item's
                    // ScaledValue.
                    int startIndex = Convert.ToInt32(Math.Round(availableItems.Count * 7f / 10f));
                    var range1 = availableItems.Skip(startIndex).ToList();
                    var firstSelection = range1.Where(x => availableItems.Any(y => x.ScaledValue >= y.ScaledValue * 4)).OrderByDescending(x => x.Value).Take(5).ToList();
                    if (firstSelection.Count > 0)
                    {
                        var selected1 = firstSelection[GetNextItemIndex(0, firstSelection.Count)];
                        // The partner is drawn from the five highest-Value items at most a quarter
                        // of selected1's ScaledValue.
                        var range2 = availableItems.Where(x => selected1.ScaledValue >= x.ScaledValue * 4).OrderByDescending(x => x.Value).Take(5).ToList();
                        if (range2.Count > 0)
                        {
                            var selected2 = range2[GetNextItemIndex(0, range2.Count)];
                            return ReturnList(availableItems, selected1, selected2);
                        }
                    }
                }
                // Levels 1–3 also reach this branch when no 4x pair exists. It uses the upper half
                // and a 2x ratio.
                if (level <= 10)
                {
                    int startIndex = Convert.ToInt32(Math.Round(availableItems.Count * 5f / 10f));
                    var range1 = availableItems.Skip(startIndex).ToList();
                    var firstSelection = range1.Where(x => availableItems.Any(y => x.ScaledValue >= y.ScaledValue * 2)).OrderByDescending(x => x.Value).Take(5).ToList();
                    if (firstSelection.Count > 0)
                    {
                        var selected1 = firstSelection[GetNextItemIndex(0, firstSelection.Count)];
                        var range2 = availableItems.Where(x => selected1.ScaledValue >= x.ScaledValue * 2).OrderByDescending(x => x.Value).Take(5).ToList();
                        if (range2.Count > 0)
                        {
                            var selected2 = range2[GetNextItemIndex(0, range2.Count)];
                            return ReturnList(availableItems, selected1, selected2);
                        }
                    }
                }

                while (true)
                {
                    var item1Index = GetNextItemIndex(0, availableItems.Count);
                    var item1 = availableItems[item1Index];
                    availableItems.RemoveAt(item1Index);

                    // delta is floored at 3. For example, level 12 gives 8 and level 18 gives 3.
                    int delta = 20 - level;
                    if (delta <= 3)
                        delta = 3;
                    int delta2 = delta;
                    // Steps toward the longer side, then shrinks the offset until it fits. For
                    // example, with 20 items left, index 15 and delta 5, delta2 becomes 4. Since
                    // item1 was already removed, a positive offset lands one place further in the
                    // original order.
                    if (item1Index > (availableItems.Count/2))
                    {
                        while (item1Index + delta2 >= availableItems.Count)
                            delta2--;
                    }
                    else
                    {
                        delta2 = -delta2;
                        while (item1Index + delta2 < 0)
                            delta2++;
                    }
                    var item2 = availableItems[item1Index + delta2];
                    // If the clamped gap is under 3 and more than 10 items remain, item1 is
                    // reinserted at its index and another pick is tried.
                    if (Math.Abs(delta2) < 3 && availableItems.Count > 10 )
                    {
                        availableItems.Insert(item1Index, item1);
                        continue;
                    }
                    availableItems.RemoveAt(item1Index + delta2);

                    // Unlike ReturnList, this pair keeps item1 first.
                    returnList.Add(item1);
                    returnList.Add(item2);
                    break;
                }

            }
            return returnList;
        }

        /// <summary>
        /// Returns 100 - 10*level below level 10, for example 10 at level 9, and 5 from level 10
        /// upward.
        /// </summary>
        int GetDelta(int level)
        {
            if (level < 10)
            {
                return 100 - (level * 10);
            }
            else
            {
                return 5;
            }
        }
    }
}
