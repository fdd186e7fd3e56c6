/*
 * Copies any sequence into a new List in enumeration order; a null source throws on enumeration.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
public class ToListUtil {
    public static List<T> ToList<T>(IEnumerable<T> source) {
        var r = new List<T>();
        foreach (var item in source) {
            r.Add(item);
        }

        return r;
    }
}
